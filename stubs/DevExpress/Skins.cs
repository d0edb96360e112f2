// DevExpress 的替身（stand-in）：皮肤只管绘制，替身里这些调用什么也不做
namespace DevExpress.Skins
{
    public static class SkinManager {
        public static void EnableFormSkins() {}
    }
}

namespace DevExpress.UserSkins
{
    public static class BonusSkins {
        public static void Register() {}
    }
}
