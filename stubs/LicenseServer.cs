// 代替品：授权服务器。这里没有授权服务器，任何激活码都被拒绝。
namespace Licensing
{
    public static class LicenseServer
    {
        /// <summary>验证激活码：总是拒绝</summary>
        public static bool Activate(string activationCode) => false;
    }
}
