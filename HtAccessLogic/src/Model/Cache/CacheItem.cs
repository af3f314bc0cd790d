/*
 * Describes one expiry rule: a MIME type text, a count with its unit, whether the count runs from
 * access or from modification, and the group it is listed under. Static helpers turn the enums
 * into fixed English words for the generated directives, into LogicResources texts, and into group
 * headings; the two-argument variants switch to singular words when the count is exactly 1. Save
 * and Load map each field to a child element and store the enums as integers, so the position of
 * every enum member is part of the saved format.
 */
using System;
using System.Xml;

namespace HtAccessLogic.Model.Cache
{
    public class CacheItem
    {
        /// <summary>
        /// Unit of the count; saved as its integer value, so inserting or reordering members
        /// changes how existing files load.
        /// </summary>
        public enum Intervall
        {
            seconds,
            minutes,
            hours,
            days,
            weeks,
            month,
            year
        }

        /// <summary>
        /// Start point of the expiry; GenerateGroupWise writes the lower-cased word, "access" or
        /// "modification", in front of "plus".
        /// </summary>
        public enum Modus
        {
            access,
            modification
        }

        /// <summary>
        /// CacheData walks these in declaration order and writes each group's heading, so this
        /// order is the section order of the generated block.
        /// </summary>
        public enum Groups
        {
            defaults,
            htmlcssscripts,
            images,
            media,
            datainterchange,
            xicon,
            xcomponent,
            manifest,
            feeds,
            /// <summary>
            /// No seeded entry uses others, so its heading appears with no lines below it until an
            /// entry is assigned to it.
            /// </summary>
            others
        }

        /// <summary>
        /// Besides naming the entry, a value of "default" in any letter case makes CacheData write
        /// this entry as ExpiresDefault.
        /// </summary>
        private string name;
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        /// <summary>
        /// Number of units, not checked for range; exactly 1 selects the singular unit word and any
        /// other value the plural.
        /// </summary>
        private int time;
        public int Time
        {
            get
            {
                return time;
            }
            set
            {
                time = value;
            }
        }

        private Intervall timeIntervall;
        public Intervall TimeIntervall
        {
            get
            {
                return timeIntervall;
            }
            set
            {
                timeIntervall = value;
            }
        }

        private Modus mode;
        public Modus Mode
        {
            get
            {
                return mode;
            }
            set
            {
                mode = value;
            }
        }

        /// <summary>
        /// MIME type written after ExpiresByType; ignored for the entry named default.
        /// </summary>
        private string filetext;
        public string FileText
        {
            get
            {
                return filetext;
            }
            set
            {
                filetext = value;
            }
        }

        /// <summary>
        /// Decides under which heading the entry is generated; entries with equal groups keep their
        /// list order.
        /// </summary>
        private Groups group;
        public Groups Group
        {
            get
            {
                return group;
            }
            set
            {
                group = value;
            }
        }


        public CacheItem(string name, int time, Intervall timeIntervall, Modus mode, string fileText, Groups group)
        {
            this.name = name;
            this.time = time;
            this.timeIntervall = timeIntervall;
            this.mode = mode;
            this.filetext = fileText;
            this.group = group;
        }

        /// <summary>
        /// Fallback state for entries filled by Load; group is not set here, so it keeps the enum
        /// default, defaults.
        /// </summary>
        public CacheItem()
        {
            name = "Default";
            time = 0;
            timeIntervall = Intervall.seconds;
            mode = Modus.access;
            filetext = "";
        }

        /// <summary>
        /// Plural English words for directive text; a value outside the enum matches no case and
        /// gives an empty string.
        /// </summary>
        public static string GetStringOfTimeIntervall(Intervall intv)
        {
            string ret = "";
            switch (intv)
            {
                case Intervall.seconds:
                    ret = "Seconds";
                    break;
                case Intervall.minutes:
                    ret = "Minutes";
                    break;
                case Intervall.hours:
                    ret = "Hours";
                    break;
                case Intervall.days:
                    ret = "Days";
                    break;
                case Intervall.weeks:
                    ret = "Weeks";
                    break;
                case Intervall.month:
                    ret = "Months";
                    break;
                case Intervall.year:
                    ret = "Years";
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Same switch as GetStringOfTimeIntervall but returns LogicResources texts; the generated
        /// directives use the fixed English words instead.
        /// </summary>
        public static string GetLocalizedStringOfTimeIntervall(Intervall intv)
        {
            string ret = "";
            switch (intv)
            {
                case Intervall.seconds:
                    ret = LogicResources.Seconds;
                    break;
                case Intervall.minutes:
                    ret = LogicResources.Minutes;
                    break;
                case Intervall.hours:
                    ret = LogicResources.Hours;
                    break;
                case Intervall.days:
                    ret = LogicResources.Days;
                    break;
                case Intervall.weeks:
                    ret = LogicResources.Weeks;
                    break;
                case Intervall.month:
                    ret = LogicResources.Months;
                    break;
                case Intervall.year:
                    ret = LogicResources.Years;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Singular only when time is exactly 1; 0, 2 or a negative count all go to the plural
        /// overload, so days with 0 gives "Days" and with 1 gives "Day".
        /// </summary>
        public static string GetStringOfTimeIntervall(Intervall intv, int time)
        {
            string ret = "";
            if (time == 1)
            {
                switch (intv)
                {
                    case Intervall.seconds:
                        ret = "Second";
                        break;
                    case Intervall.minutes:
                        ret = "Minute";
                        break;
                    case Intervall.hours:
                        ret = "Hour";
                        break;
                    case Intervall.days:
                        ret = "Day";
                        break;
                    case Intervall.weeks:
                        ret = "Week";
                        break;
                    case Intervall.month:
                        ret = "Month";
                        break;
                    case Intervall.year:
                        ret = "Year";
                        break;
                }

                return ret;
            }
            else
            {
                return GetStringOfTimeIntervall(intv);
            }
        }

        /// <summary>
        /// Counterpart of the overload above over LogicResources texts, with the same rule that
        /// only a count of 1 picks the singular text.
        /// </summary>
        public static string GetLocalizedStringOfTimeIntervall(Intervall intv, int time)
        {
            string ret = "";
            if (time == 1)
            {
                switch (intv)
                {
                    case Intervall.seconds:
                        ret = LogicResources.Second;
                        break;
                    case Intervall.minutes:
                        ret = LogicResources.Minute;
                        break;
                    case Intervall.hours:
                        ret = LogicResources.Hour;
                        break;
                    case Intervall.days:
                        ret = LogicResources.Day;
                        break;
                    case Intervall.weeks:
                        ret = LogicResources.Week;
                        break;
                    case Intervall.month:
                        ret = LogicResources.Month;
                        break;
                    case Intervall.year:
                        ret = LogicResources.Year;
                        break;
                }

                return ret;
            }
            else
            {
                return GetLocalizedStringOfTimeIntervall(intv);
            }
        }

        /// <summary>
        /// Capitalised word; the caller lower-cases it before it goes into an Expires line.
        /// </summary>
        public static string GetStringOfMode(Modus mod)
        {
            string ret = "";
            switch (mod)
            {
                case Modus.access:
                    ret = "Access";
                    break;
                case Modus.modification:
                    ret = "Modification";
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Heading text for the generated comment line of each group; an unknown value gives "",
        /// which produces a bare "# " line.
        /// </summary>
        public static string GetStringOfGroup(Groups grp)
        {
            string ret = "";
            switch (grp)
            {
                case Groups.defaults:
                    ret = "Default";
                    break;
                case Groups.datainterchange:
                    ret = "Data Interchange";
                    break;
                case Groups.feeds:
                    ret = "Web feeds";
                    break;
                case Groups.htmlcssscripts:
                    ret = "HTML/CSS/Javascript";
                    break;
                case Groups.images:
                    ret = "Images";
                    break;
                case Groups.manifest:
                    ret = "Manifest files";
                    break;
                case Groups.media:
                    ret = "Media";
                    break;
                case Groups.others:
                    ret = "all others";
                    break;
                case Groups.xcomponent:
                    ret = "XML / X-Components";
                    break;
                case Groups.xicon:
                    ret = "Favicon / cursor images";
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Element names must stay identical to those Load asks for, including "Mody" for the mode;
        /// enums go out as integers through Convert.ToInt32.
        /// </summary>
        public void Save(XmlDocument doc, XmlElement n)
        {
            LoadSaveLogic.AddElement(doc, n, "CacheName", this.name);
            LoadSaveLogic.AddElement(doc, n, "Time", this.time);
            LoadSaveLogic.AddElement(doc, n, "TimeIntervall", Convert.ToInt32(this.timeIntervall));
            LoadSaveLogic.AddElement(doc, n, "Mody", Convert.ToInt32(this.mode));
            LoadSaveLogic.AddElement(doc, n, "FileText", this.filetext);
            LoadSaveLogic.AddElement(doc, n, "Group", Convert.ToInt32(this.group));
        }

        /// <summary>
        /// Each field reads its element with a fallback: "error" for the two texts and 0 for
        /// numbers, so a missing Group loads as defaults and a missing TimeIntervall as seconds.
        /// </summary>
        public void Load(XmlDocument doc, XmlNode n)
        {
            this.name = LoadSaveLogic.GetNode(n, "CacheName", "error");
            this.time = LoadSaveLogic.GetNode(n, "Time", 0);
            // The integer is cast without a range check; an out-of-range unit then maps to empty
            // words when the item is generated.
            this.timeIntervall = (Intervall)LoadSaveLogic.GetNode(n, "TimeIntervall", 0);
            this.mode = (Modus)LoadSaveLogic.GetNode(n, "Mody", 0);
            this.filetext = LoadSaveLogic.GetNode(n, "FileText", "error");
            this.group = (Groups)LoadSaveLogic.GetNode(n, "Group", 0);
        }
    }
}
