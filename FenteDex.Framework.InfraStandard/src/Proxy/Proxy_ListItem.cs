namespace FenteDex.Framework.InfraStandard.Proxy
{
    /// <summary>
    /// Text/value pair for combo boxes and lists; ToString gives the text, which is what a
    /// WinForms combo shows.
    /// </summary>
    public class Proxy_ListItem
    {
        public Proxy_ListItem() { }

        public Proxy_ListItem(string text, object value)
        {
            Text = text;
            Value = value;
        }

        public string Text { get; set; }

        public object Value { get; set; }

        public override string ToString() => Text;
    }
}
