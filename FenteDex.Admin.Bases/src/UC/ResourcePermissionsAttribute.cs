namespace FenteDex.Admin.Bases.UC;

/// <summary>
/// contains a list of action permissions for this form
/// it is importent to define this attribute with all form's buttons but only not empty names will be added and others will be
/// disabled for users who don't have these premissions
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Class)]
public class ResourcePermissionsAttribute : System.Attribute
{
    /// <summary>
    /// the resource name that will user be able to add new Records
    /// </summary>
    public string AddPermission { get; private set; }
    /// <summary>
    /// the resource name that will user be able to edit Records
    /// </summary>
    public string EditPermission { get; private set; }
    /// <summary>
    /// the resource name that will user be able to delete Records
    /// </summary>
    public string DeletePermission { get; private set; }
    /// <summary>
    /// the resource name that will user be able to export Records
    /// </summary>
    public string ExportPermission { get; private set; }
    /// <summary>
    /// the resource name that will user be able to Print Records
    /// </summary>
    public string PrintPermission { get; private set; }

    /// <summary>
    /// Every parameter is optional and defaults to an empty string, so an attribute can name only
    /// the actions a form actually uses; an omitted action keeps an empty name rather than null.
    /// </summary>
    public ResourcePermissionsAttribute(
        string add = "",
        string edit = "",
        string delete = "",
        string export = "",
        string print = "")
    {
        // Each argument is stored as given, with no trimming or null check, so a null passed
        // explicitly stays null in the property.
        AddPermission = add;
        DeletePermission = delete;
        EditPermission = edit;
        ExportPermission = export;
        PrintPermission = print;
    }
}
