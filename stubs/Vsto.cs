// 代替品：VSTO 运行时（Microsoft.Office.Tools、Microsoft.Office.Tools.Ribbon、Microsoft.Office.Tools.Word）中
// 本加载项用到的部分。真正的功能区由 Word 绘制，这里只保存选项卡、组和按钮，由宿主示例显示和点击。
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Microsoft.Office.Tools.Ribbon;

namespace Microsoft.Office.Tools.Ribbon
{
    public class RibbonUIEventArgs : EventArgs { }
    public class RibbonControlEventArgs : EventArgs { }
    public delegate void RibbonUIEventHandler(object sender, RibbonUIEventArgs e);
    public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);

    public class RibbonComponent : Component
    {
        public string Name { get; set; }
        public string Label { get; set; }
    }
    public class RibbonControl : RibbonComponent { }

    public class RibbonButton : RibbonControl
    {
        public event RibbonControlEventHandler Click;
        /// <summary>宿主在用户点击按钮时调用</summary>
        public void PerformClick() => Click?.Invoke(this, new RibbonControlEventArgs());
    }
    public class RibbonGroup : RibbonControl
    {
        public IList<RibbonControl> Items { get; } = new List<RibbonControl>();
    }
    public class RibbonTab : RibbonComponent
    {
        public IList<RibbonGroup> Groups { get; } = new List<RibbonGroup>();
    }

    public class RibbonFactory
    {
        internal readonly List<RibbonBase> ribbons = new List<RibbonBase>();
        public RibbonTab CreateRibbonTab() => new RibbonTab();
        public RibbonGroup CreateRibbonGroup() => new RibbonGroup();
        public RibbonButton CreateRibbonButton() => new RibbonButton();
    }

    public class RibbonBase : Component
    {
        public RibbonBase(RibbonFactory factory) { Factory = factory; factory.ribbons.Add(this); }
        public RibbonFactory Factory { get; }
        public string Name { get; set; }
        public IList<RibbonTab> Tabs { get; } = new List<RibbonTab>();
        public event RibbonUIEventHandler Load;
        /// <summary>宿主在功能区显示时调用</summary>
        public void OnLoad() => Load?.Invoke(this, new RibbonUIEventArgs());
    }

    public class RibbonCollectionBase
    {
        private readonly RibbonFactory factory;
        protected RibbonCollectionBase(RibbonFactory factory) { this.factory = factory; }
        protected T GetRibbon<T>() where T : RibbonBase => factory.ribbons.OfType<T>().FirstOrDefault();
    }
}

namespace Microsoft.Office.Tools.Word
{
    /// <summary>宿主交给加载项的工厂：提供功能区工厂和宿主项（Word 的 Application）</summary>
    public class ApplicationFactory
    {
        private readonly RibbonFactory ribbonFactory = new RibbonFactory();
        internal readonly object application;
        public ApplicationFactory(object application) { this.application = application; }
        public RibbonFactory GetRibbonFactory() => ribbonFactory;
        /// <summary>已创建的功能区，供宿主显示</summary>
        public IList<RibbonBase> Ribbons => ribbonFactory.ribbons;
    }
}

namespace Microsoft.Office.Tools
{
    public class AddInBase : Component
    {
        protected AddInBase(Word.ApplicationFactory factory, IServiceProvider serviceProvider) { Factory = factory; }
        protected Word.ApplicationFactory Factory { get; }
        /// <summary>
        /// Both arguments are ignored and the object given to ApplicationFactory is cast to T,
        /// where the VSTO runtime gets the named host item from Word.
        /// </summary>
        protected T GetHostItem<T>(Type type, string name) => (T)Factory.application;
        /// <summary>宿主加载时依次调用：初始化、创建功能区</summary>
        public virtual void Initialize() { }
        protected virtual IList<RibbonBase> CreateRibbonObjects() => new RibbonBase[0];
        public void Start()
        {
            Initialize();
            // The returned list is discarded; ribbons are reached through RibbonFactory, to which
            // each RibbonBase adds itself, whereas the VSTO runtime builds the ribbons from that
            // list.
            CreateRibbonObjects();
        }
    }
}
