namespace HtAccessLogic.Model.Rewrite
{
    /// <summary>
    /// One RewriteRule line: the pattern (Cond), the substitution (Rule) and the flags (Option)
    /// written in square brackets by RewriteData.
    /// </summary>
    public class RewriteRule
    {
        public string Cond { get; set; } = "";
        public string Rule { get; set; } = "";
        public string Option { get; set; } = "";
    }
}
