/*
 * Converts a redirect list into two newline-joined text blocks, sources and targets, with one
 * redirect type for all of them, and back again. ExportData pairs the lines by index and gives
 * every resulting item that single type.
 */
using System;

namespace HtAccessLogic.Model.Redirect
{
    public class BulkData
    {
        private int _redirectType = 0;
        private string _sourceUrls = "";
        private string _targetUrls = "";

        public BulkData()
        {
        }

        public BulkData(RedirectData data)
        {
            ImportData(data);
        }


        public void ImportData(RedirectData data)
        {
            // Only codes 0 and 1 are counted; a tie, including an empty list, picks 1, so two 301
            // and two 302 items import as 302.
            int type301 = 0;
            int type302 = 0;

            foreach (RedirectItem item in data.Items)
            {
                // Text is appended to what is already there, so importing into a filled object
                // adds lines after the old ones.
                _sourceUrls += item.SourceUrl + Environment.NewLine;
                _targetUrls += item.TargetUrl + Environment.NewLine;

                if (item.RedirectType == 0)
                {
                    type301++;
                }

                if (item.RedirectType == 1)
                {
                    type302++;
                }
            }

            if (type301 > type302)
            {
                _redirectType = 0;
            }
            else
            {
                _redirectType = 1;
            }
        }

        public RedirectData ExportData()
        {
            RedirectData redirectData = new RedirectData();
            // Empty entries are kept, so the newline that ends every imported line yields one
            // extra empty entry at the end.
            string[] sources = _sourceUrls.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
            string[] targets = _targetUrls.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);

            for (int i = 0; i < sources.Length; i++)
            {
                // A source line without a partner gets an empty target, target lines past the last
                // source are dropped, and pairs where both sides are blank are skipped.
                string target = i < targets.Length ? targets[i] : "";
                if (sources[i].Trim().Length > 0 || target.Trim().Length > 0)
                {
                    RedirectItem item = new RedirectItem(sources[i], target, _redirectType);
                    redirectData.Items.Add(item);
                }
            }

            return redirectData;
        }

        public string SourceUrls
        {
            get { return _sourceUrls; }
            set { _sourceUrls = value; }
        }

        public string TargetUrls
        {
            get { return _targetUrls; }
            set { _targetUrls = value; }
        }

        public int RedirectType
        {
            get { return _redirectType; }
            set { _redirectType = value; }
        }
    }
}
