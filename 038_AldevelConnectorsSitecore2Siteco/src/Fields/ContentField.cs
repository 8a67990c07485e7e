/*
 * Abstract base for serializable field values. Each keeps the field's raw string value and an
 * array of references to other items. Each reference is a nested ReferenceIdentifier with id,
 * database name, language and version. Constructors that receive no references start with an empty
 * array rather than null. ReferenceIdentifier compares by value across all four members, so equal
 * references from different fields match in Equals and in hash lookups.
 */
using System;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Fields
{
    [Serializable]
    public abstract class ContentField
    {
        private string m_StringValue;
        private ReferenceIdentifier[] m_References;


        public string StringValue
        {
            get
            {
                return m_StringValue;
            }
            set
            {
                m_StringValue = value;
            }
        }


        public ReferenceIdentifier[] References
        {
            get
            {
                return m_References;
            }
            set
            {
                m_References = value;
            }
        }


        /// <summary>
        /// The array is stored as passed; a caller handing in an explicit null array leaves
        /// References null.
        /// </summary>
        public ContentField( string p_StringValue, params ReferenceIdentifier[] p_References )
        {
            StringValue = p_StringValue;
            References = p_References;
        }

        /// <summary>
        /// A call with only a string binds to this overload rather than the params one, so
        /// References becomes an empty array.
        /// </summary>
        public ContentField( string p_StringValue )
        {
            StringValue = p_StringValue;
            References = new ReferenceIdentifier[0];
        }

        /// <summary>
        /// Leaves StringValue null and References empty, for subclasses and serializers.
        /// </summary>
        protected ContentField()
        {
            References = new ReferenceIdentifier[0];
        }


        [Serializable]
        public class ReferenceIdentifier : IEquatable<ReferenceIdentifier>
        {
            /// <summary>
            /// These markers fill a reference made with the two-argument constructor: language null
            /// and version -1 mean it is not tied to one language or version.
            /// </summary>
            public const string INVALID_LANGUAGE = null;
            public const int INVALID_VERSION = -1;

            private string m_ID;
            private string m_Database;
            private string m_Language;
            private int m_Version;

            public string ID
            {
                get { return m_ID; }
                set { m_ID = value; }
            }


            public string Database
            {
                get { return m_Database; }
                set { m_Database = value; }
            }


            public string Language
            {
                get { return m_Language; }
                set { m_Language = value; }
            }


            public int Version
            {
                get { return m_Version; }
                set { m_Version = value; }
            }


            public ReferenceIdentifier()
            {
            }

            public ReferenceIdentifier( string p_ID, string p_Database )
            {
                ID = p_ID;
                Database = p_Database;
                Language = INVALID_LANGUAGE;
                Version = INVALID_VERSION;
            }

            public ReferenceIdentifier( string p_ID, string p_Database, string p_Language, int p_Version )
            {
                ID = p_ID;
                Database = p_Database;
                Language = p_Language;
                Version = p_Version;
            }


            public bool Equals( ReferenceIdentifier p_Other )
            {
                if (ReferenceEquals( null, p_Other ))
                    return false;
                if (ReferenceEquals( this, p_Other ))
                    return true;
                // The static object.Equals treats two nulls as equal, so references with null
                // language match; string comparison is ordinal and case-sensitive.
                return Equals( p_Other.ID, ID ) && Equals( p_Other.Database, Database ) && Equals( p_Other.Language, Language ) && p_Other.Version == Version;
            }

            public override bool Equals( object p_Obj )
            {
                if (ReferenceEquals( null, p_Obj ))
                    return false;
                if (ReferenceEquals( this, p_Obj ))
                    return true;
                // An exact type test keeps a derived instance from equalling a base one, so Equals
                // stays symmetric.
                if (p_Obj.GetType() != typeof(ReferenceIdentifier))
                    return false;
                return Equals( (ReferenceIdentifier)p_Obj );
            }

            /// <summary>
            /// Mixes the four members with multiplier 397 and XOR, and a null string counts as 0;
            /// unchecked lets the products wrap instead of throwing. Properties are mutable, so
            /// changing one after the object is used as a key breaks lookups.
            /// </summary>
            public override int GetHashCode()
            {
                unchecked
                {
                    int result = ID != null ? ID.GetHashCode() : 0;
                    result = (result * 397) ^ (Database != null ? Database.GetHashCode() : 0);
                    result = (result * 397) ^ (Language != null ? Language.GetHashCode() : 0);
                    result = (result * 397) ^ Version;
                    return result;
                }
            }
        }
    }
}
