/*
 * Describes the schema for server protocol objects: an object identifier, a category, and one
 * list-valued attribute holding server channels. The nested Channel class derives from
 * Schema.Channel. Its own Category and Attributes classes hide the base ones with the same names,
 * so base channel attributes must be reached through Schema.Channel.Attributes.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema
{
    public static class SeverProtocol
    {
        /// <summary>
        /// Not readonly, unlike most identifiers in the schema classes, so it can be replaced at
        /// runtime.
        /// </summary>
        public static DS.OID ObjectID = Converters.OID.FromString("00000000A3C03797F12243988AA25F48434769BC");

        public static class Category
        {
            public const string Name = "Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.ServerProtocol";
            public static readonly DS.OID OID = Converters.OID.FromString("00000004C2094F83CD0E4B36899DDCA816F7C7C4");            
        }
        
        public abstract class Channel : Schema.Channel
        {
            protected Channel()
                : base()
            {

            }

            public static class Category
            {
                public const string Name = "Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.ServerProtocol.Channel";
                public static readonly DS.OID OID = Converters.OID.FromString("0000000409E4D050B73740DF8D9E23EFFE1C8822");      
            }

            public static class Attributes
            {
                /// <summary>
                /// Within this class, Channel resolves to SeverProtocol.Channel, so the array holds
                /// just these two tags. LoadedFromAppConfig and the base channel attributes are not
                /// included.
                /// </summary>
                public static TPropertyTag[] AllTags = new TPropertyTag[]{
                                        Channel.Attributes.AdditionalParameters.Tag,
                                        Channel.Attributes.MachineName.Tag};

                public static class LoadedFromAppConfig
                {
                    public const string Name = "LoadedFromAppConfig";
                    public static readonly TPropertyTag Tag = PropertyTag.FromString("0x8062000B");

                    public static DS.OID OID = Converters.OID.FromString("00000004B62C4BDE266D4EF3AA3B50F48AAD0B13");
                }
                public static class AdditionalParameters
                {
                    public const string Name = "AdditionalParameters";
                    public static readonly TPropertyTag Tag = PropertyTag.FromString("0x8021101E");

                    public static DS.OID OID = Converters.OID.FromString("000000040C344743EE5E419DA39DCE92EDD61466");
                }
                public static class MachineName
                {
                    public const string Name = "MachineName";
                    public static readonly TPropertyTag Tag = PropertyTag.FromString("0x8022001E"); 

                    public static DS.OID OID = Converters.OID.FromString("00000004859AC03DE951458BB436A8B5948C4295");
                }               
            }

            public static class Objects
            {
                /// <summary>
                /// Object identifier of the default internet channel, parsed once on first use.
                /// </summary>
                public static readonly DS.OID DefaultInternetChannelOID = Converters.OID.FromString("000000000BC1FB2D04624FE49FBD2CDD1CCD11F3");                
            }

        }


        public static class Attributes
        {
            public static class ServerChannels
            {
                public const string Name = "SeverChannels";
                public static readonly TPropertyTag Tag = PropertyTag.FromString("0x80201F00");       
                 
                public static DS.OID OID = Converters.OID.FromString("00000004141BEE074673441C9B1D4F12C7B75918"); 
            }

            
        }

    }
}
