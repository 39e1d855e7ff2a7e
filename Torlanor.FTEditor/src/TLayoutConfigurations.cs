/*
 * Holds an ordered list of layout configurations, finds one by name ignoring case, and creates new
 * ones named LayoutN, with N chosen so the name is not already taken. Save writes one
 * Configuration child element per entry, in list order. Load creates an entry through New for
 * every Configuration element anywhere beneath the given element, so each entry has a unique name
 * before its own Load runs. Load appends to the existing entries and does not clear them.
 */
namespace Torlanor.FTEditor
{
    using System.Collections;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Xml;

    [Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.LayoutConfiguration")]
    public class TLayoutConfigurations : CollectionBase
    {
        private TLayoutConfiguration GetConfigurations(int idx)
        {
            return InnerList[idx] as TLayoutConfiguration;
        }

        private string CalculateUniqueName()
        {
            string Result=default(string);
            int Cnt=0;
            // Tries Layout1, Layout2, and so on, and returns the first name that Get does not
            // find. With Layout1 and Layout3 present, the result is Layout2.
            do
            {
                Cnt++;
                Result = ("Layout" + Cnt.ToString());
            } while (!(Get(Result) == null));
            return Result;
        }

        [IndexerNameAttribute("Configurations")]
        [BrowsableAttribute(false)]
        public TLayoutConfiguration this[int idx]
        {
            get
            {
                return GetConfigurations(idx);
            }
        }
        public TLayoutConfiguration New()
        {
            TLayoutConfiguration Result=default(TLayoutConfiguration);
            Result = new TLayoutConfiguration();
            Result.Name = CalculateUniqueName();
            InnerList.Add(Result);
            return Result;
        }

        public TLayoutConfiguration Get(string name)
        {
            TLayoutConfiguration Result=default(TLayoutConfiguration);
            int Limit;
            int i;
            Result = null;
            // Limit is raised to Count so the do-while covers indexes 0 to Count-1. The guard
            // skips the loop on an empty list, where the body would otherwise index past the end.
            Limit = (InnerList.Count - 1);
            i = 0;
            if ((Limit >= i))
            {
                Limit++;
                do {
                    // The comparison ignores case, and the first match wins if names repeat.
                    if ((string.Compare(this[i].Name, name, true) == 0))
                    {
                        Result = this[i];
                        break;
                    }
                    i++;
                } while (!(i == Limit));
            }
            return Result;
        }

        public int Add(TLayoutConfiguration value)
        {
            int Result=0;
            // The name is not checked, so duplicates can be added. The return value is the new
            // index.
            Result = InnerList.Add(value);
            return Result;
        }

        public void Remove(TLayoutConfiguration configuration)
        {
            InnerList.Remove(configuration);
        }

        public void Save(XmlElement element)
        {
            int Limit;
            int i;
            XmlElement Child=default(XmlElement);
            Limit = (Count - 1);
            i = 0;
            if ((Limit >= i))
            {
                Limit++;
                do {
                    // The element is created from the owner document, because only nodes of that
                    // document can be appended to it.
                    Child = element.OwnerDocument.CreateElement("Configuration");
                    element.AppendChild(Child);
                    this[i].Save(Child);
                    i++;
                } while (!(i == Limit));
            }
        }

        public void Load(XmlElement element)
        {
            int Limit;
            int i;
            XmlNodeList LayoutElements=default(XmlNodeList);
            TLayoutConfiguration config=default(TLayoutConfiguration);
            // GetElementsByTagName matches descendants at any depth, not only direct children.
            LayoutElements = element.GetElementsByTagName("Configuration");
            Limit = (LayoutElements.Count - 1);
            i = 0;
            if ((Limit >= i))
            {
                Limit++;
                do {
                    config = New();
                    config.Load(((XmlElement)(LayoutElements[i])));
                    i++;
                } while (!(i == Limit));
            }
        }
    }
}
