/*
 * Android resource kinds, each tagged through PosAtt with the lower-case type name it displays,
 * such as "layout" for Layout.
 */
using FenteDex.Framework.InfraStandard.Commons.Attributes;

namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    public enum enum_Android_ResourcesCtrl
    {
        [PosAtt(Display = "id")]
        Id,

        [PosAtt(Display = "layout")]
        Layout,

        [PosAtt(Display = "menu")]
        Menu,

        [PosAtt(Display = "string")]
        String,

        [PosAtt(Display = "color")]
        Color,

        [PosAtt(Display = "drawable")]
        Drawable
    }

}
