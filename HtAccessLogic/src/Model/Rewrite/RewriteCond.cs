namespace HtAccessLogic.Model.Rewrite
{
    /// <summary>
    /// One RewriteCond line: the tested string (Condit), the condition pattern (Rule) and the
    /// flags (Option) written in square brackets by RewriteData.
    /// </summary>
    public class RewriteCond
    {
        public string Condit { get; set; } = "";
        public string Rule { get; set; } = "";
        public string Option { get; set; } = "";
    }
}
