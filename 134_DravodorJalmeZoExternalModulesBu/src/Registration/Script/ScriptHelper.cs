/*
 * Creates a script object in the server-side scripts dictionary under the caller's name. It then
 * attaches to it the Script.cs source embedded in this assembly. CreateDefaultScript creates the
 * script object first, because the attachment is created as its child under
 * PR_MESSAGE_ATTACHMENTS. The attachment's properties are assembled by two private builders: one
 * for category, method, body and a time value, and one for the file-name properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Reflection;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Scripting.ServerSide.Schema;

using Dictionary = Dravodor.JalmeZo.ApplicationServer.Scripting.ServerSide.Schema.Dictionary;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Script
{
    public class ScriptHelper
    {
        private ISession _Session;
       
        public ScriptHelper( ISession session )
        {
            _Session = session;
        }

        public DS.OID CreateDefaultScript( string nameScript )
        {
            DS.OID scriptOID = ApplicationServer.Converters.OID.Unspecified;

            // Created in the Scripts attribute of the dictionary object with only a display name
            // and the Script category; the returned OID is the parent of the attachment below.
            scriptOID = _Session.ObjectDataManager.CreateObject
             (
                 Dictionary.Object.OID,
                 Dictionary.Attributes.Scripts.Tag,
                 new ObjectProperty[]
                 { 
                     ObjectPropertyBuilder.Create( nameScript, PropertyTags.DisplayName ), 
                     ObjectPropertyBuilder.Create( ApplicationServer.Scripting.ServerSide.Schema.Script.Category.OID, PropertyTags.ObjectCategoryOID)
                 }
          );

            // The resource name must match the embedded resource exactly, or the stream for it
            // cannot be read.
            var scriptBody = _GetScriptData( "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Script.Script.cs" );

            var scriptAttachProps = _CretaeFileScriptObjectProps( _ScriptFileName, scriptBody );
            

            // The script object is created before this call, so a failure here leaves a script
            // object without its attachment.
            _Session.ObjectDataManager.CreateObject( scriptOID, Message.PR_MESSAGE_ATTACHMENTS, scriptAttachProps );
            return scriptOID;
        }
        private static readonly string _ScriptFileName = "Script.cs";
        /// <summary>
        /// Parsed from its hex string form and used only for the time value added to the attachment
        /// properties.
        /// </summary>
        private static readonly TPropertyTag HiddenTag = PropertyTag.FromString( "0x16660040" );

        /// <summary>
        /// Reads the whole resource as text and returns it encoded with Encoding.UTF8, whose
        /// GetBytes writes no byte-order mark.
        /// </summary>
        private byte[] _GetScriptData( string fileName )
        {
            string rawScriptBody = string.Empty;
            using ( StreamReader reader = new StreamReader( Assembly.GetExecutingAssembly().GetManifestResourceStream( fileName ) ) )
            {
                rawScriptBody = reader.ReadToEnd();
            }
            return Encoding.UTF8.GetBytes( rawScriptBody );
        }

        /// <summary>
        /// Assembles the attachment properties in this order: category, the five name properties,
        /// attach method 1, the body bytes, and a time value.
        /// </summary>
        private ObjectProperty[] _CretaeFileScriptObjectProps( string fileName, byte[] body )
        {
            var props = new List<ObjectProperty>
                            {
                                     ObjectPropertyBuilder.Create( Attachment.CategoryOID, PropertyTags.ObjectCategoryOID )
                            };
            props.AddRange( _CreateAttachmentNameProps( fileName, ".cs" ) );
            props.Add( ObjectPropertyBuilder.Create( (Int32)1, Attachment.PR_ATTACH_METHOD ) );
            props.Add( ObjectPropertyBuilder.Create( body, Attachment.PR_ATTACH_DATA_BIN ) );
            // The time stored is the session's UTC time converted to local time plus 20 seconds.
            props.Add( ObjectPropertyBuilder.Create(
                                                      _Session.UTCTime.ToLocalTime().AddSeconds( 20 ),
                                                      HiddenTag
                                                   )
                     );
            return props.ToArray();
        }

        /// <summary>
        /// The same file name fills the display name, long file name, file name and long path name
        /// properties; the extension is stored separately.
        /// </summary>
        private ObjectProperty[] _CreateAttachmentNameProps( string fileName, string extension )
        {
            return new List<ObjectProperty>
                            {
                                ObjectPropertyBuilder.Create( fileName, PropertyTags.DisplayName ),
                                ObjectPropertyBuilder.Create( fileName, Attachment.PR_ATTACH_LONG_FILENAME ),
                                ObjectPropertyBuilder.Create( fileName, Attachment.PR_ATTACH_FILENAME ),
                                ObjectPropertyBuilder.Create( fileName, Attachment.PR_ATTACH_LONG_PATHNAME ),
                                ObjectPropertyBuilder.Create( extension, Attachment.PR_ATTACH_EXTENSION )
                            }.ToArray();
        }
    }
}
