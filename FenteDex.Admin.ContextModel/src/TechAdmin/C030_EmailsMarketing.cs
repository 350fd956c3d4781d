/*
 * Plain data for one C030_EmailsMarketing row, with a virtual navigation to the C029 row that owns
 * it.
 */
namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public partial class C030_EmailsMarketing
    {
        public int C030_ID { get; set; }
        public int C029_ID { get; set; }
        public string C030_Email { get; set; }
        public bool C030_Desativado { get; set; }

        public virtual C029_ListasMarketing C029_ListasMarketing { get; set; }
    }
}
