namespace HtAccessLogic.Model.Rewrite
{
    /// <summary>
    /// One RewriteRule line: the pattern, the substitution and the flags (Option)
    /// written in square brackets by RewriteData.
    /// </summary>
    public class RewriteRule
    {
        public string Pattern { get; set; } = "";
        public string Substitution { get; set; } = "";
        public string Option { get; set; } = "";
    }
}
