/*
 * Defines sequence redirects that are triggered by a field's string value. The abstract string
 * base keeps the Value text, requires it as an XML attribute when loading, always writes it when
 * saving, and counts any non-null field as triggering. The exact-string redirect adds the
 * condition that the field's AsString equals Value.
 */
using System.ComponentModel;
using System.Xml;

namespace Torlanor.FieldedText
{
    public partial class TFieldedTextSequenceRedirect_ExactString : TFieldedTextSequenceRedirect_String
    {
        public const string TypeMetaXmlValue = "ExactString";

        protected override TFieldedTextSequenceRedirectType GetType()
        {
            return TFieldedTextSequenceRedirectType.ftrtExactString;
        }

        public TFieldedTextSequenceRedirect_ExactString(TFieldedTextSequenceItem myOwner)
            : base(myOwner)
        {
        }

        public override bool CheckTriggered(TFieldedTextField Field)
        {
            bool Result;
            // The base check runs first, so AsString is never read for a null field.
            if (!base.CheckTriggered(Field))
            {
                Result = false;
            }
            else
            {
                // String equality is ordinal and case-sensitive, so a Value of "A" does not match
                // a field reading "a".
                Result = Field.AsString == FValue;
            }
            return Result;
        }
    }

    public abstract partial class TFieldedTextSequenceRedirect_String : TFieldedTextSequenceRedirect
    {
        protected string FValue;

        public const string MetaTag_Value = "Value";

        [Browsable(false)]
        public string Value
        {
            get
            {
                string Result = FValue;
                return Result;
            }
            set
            {
                FValue = value;
            }
        }

        public override bool LoadMeta(XmlElement element, out int explicitIdx, out string errorDescription)
        {
            bool Result = base.LoadMeta(element, out explicitIdx, out errorDescription);
            if (Result)
            {
                if (element.HasAttribute(MetaTag_Value))
                {
                    Value = element.GetAttribute(MetaTag_Value);
                }
                else
                {
                    // Unlike optional attributes, a missing Value makes the load fail.
                    errorDescription = "Missing Value";
                    Result = false;
                }
            }
            return Result;
        }

        public override void SaveMeta(int idx, XmlElement element, bool specifyType, TFieldedTextSequences Sequences, bool explicitIndices)
        {
            base.SaveMeta(idx, element, specifyType, Sequences, explicitIndices);
            element.SetAttribute(MetaTag_Value, Value);
        }

        public override bool CheckTriggered(TFieldedTextField Field)
        {
            // At this level, every non-null field triggers the redirect whatever its content.
            bool Result = !Field.Null;
            return Result;
        }

        public TFieldedTextSequenceRedirect_String(TFieldedTextSequenceItem myOwner)
            : base(myOwner)
        {
        }
    }
}
