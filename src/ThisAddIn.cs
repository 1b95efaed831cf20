/*
 * Connects the add-in to its host: the constructor stores the factory in Globals, Initialize
 * fetches Word's Application and publishes this instance as Globals.ThisAddIn, and
 * CreateRibbonObjects builds the one Ribbon1. Globals is the static hub the dialogs use to reach
 * the application and the ribbon; its ribbon collection is created on first read from the current
 * factory and dropped whenever the factory is replaced.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.Office.Tools.Word;

namespace WordTools_2010
{
    /// <summary>
    /// 加载项：由 Word（VSTO 运行时）创建并初始化
    /// </summary>
    public partial class ThisAddIn : Microsoft.Office.Tools.AddInBase
    {
        /// <summary>
        /// 激活状态：激活成功前为 false
        /// </summary>
        public static bool ActivationType = false;

        internal Microsoft.Office.Interop.Word.Application Application;

        public ThisAddIn(ApplicationFactory factory, IServiceProvider serviceProvider) : base(factory, serviceProvider)
        {
            // Set first because Ribbon1's constructor takes its ribbon factory from
            // Globals.Factory.
            Globals.Factory = factory;
        }

        public override void Initialize()
        {
            this.Application = this.GetHostItem<Microsoft.Office.Interop.Word.Application>(typeof(Microsoft.Office.Interop.Word.Application), "Application");
            Globals.ThisAddIn = this;
        }

        protected override IList<RibbonBase> CreateRibbonObjects()
        {
            return new RibbonBase[] { new Ribbon1() };
        }
    }

    internal sealed partial class Globals
    {
        private static ApplicationFactory factory;
        private static ThisRibbonCollection ribbons;

        internal static ThisAddIn ThisAddIn { get; set; }

        internal static ApplicationFactory Factory
        {
            get { return factory; }
            set { factory = value; ribbons = null; }
        }

        internal static ThisRibbonCollection Ribbons
        {
            get { return ribbons ?? (ribbons = new ThisRibbonCollection(factory.GetRibbonFactory())); }
        }
    }
}
