/*
 * A holder with one settable untyped ID property.
 */
namespace FenteDex.Admin.FrameworkAdmin.Library
{
    class IdComboBox
    {
        public object ID { get; set; }
    }
}
