namespace HtAccessLogic.Model.Rewrite
{
    /// <summary>
    /// One RewriteCond line: the tested string, the condition pattern and the flags (Option)
    /// written in square brackets by RewriteData.
    /// </summary>
    public class RewriteCond
    {
        public string TestString { get; set; } = "";
        public string CondPattern { get; set; } = "";
        public string Option { get; set; } = "";
    }
}
