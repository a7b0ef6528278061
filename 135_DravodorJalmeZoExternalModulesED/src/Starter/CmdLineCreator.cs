/*
 * Keeps a case-insensitive table of the switch names used on the converter command line and
 * validates parameters passed to AddParam. A CmdLineParam already present as a key in the
 * added-parameter map, or one with no case in the switch, raises ArgumentException, while accepted
 * values return without error. Result exposes whatever text the internal StringBuilder holds.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV.Starter
{
    /// <summary>
    /// Meant to be used one instance per command line, because _AddedParams and _ParamBuilder
    /// belong to the instance.
    /// </summary>
    public class CmdLineCreator
    {
        /// <summary>
        /// Starts empty in the constructor; Result reads its text.
        /// </summary>
        StringBuilder _ParamBuilder;
        /// <summary>
        /// Keys are the switch names with their leading dash, compared with OrdinalIgnoreCase, so
        /// "-DocumentID" and "-documentid" find the same entry. Every value is null, so the table
        /// is only good for membership checks. It is static and readonly only as a reference, which
        /// means the dictionary itself stays mutable and is shared by all instances.
        /// </summary>
        public static readonly Dictionary<string, object> CONVERTER_PARAMS = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
        {
            { "-cs"                                             , null }
            , { "-documentID"                                   , null }
            , { "-action"                                       , null }
            , { "-path"                                         , null }
            , { "-parentID"                                     , null }
            , { "-tag"                                          , null }
            , { "-cultureID"                                    , null }
            , { "-senderAddress"                                , null }
            , { "-xml_acknow_address"                           , null }
            , { "-xml_document_id"                              , null }
            , { "-xml_msg_id"                                   , null }
            , { "-xml_msg_acknow"                               , null }
            , { "-drurl"                                        , null }
            , { "-drid"                                         , null }
            , { "-drpass"                                       , null }
            , { "-from_org_id"                                  , null }
            , { "-from_org_name"                                , null }
            , { "-workdir"                                      , null }
            , { "-signrecord"                                   , null }
            , { "-to_org_name"                                  , null }
            , { "-to_org_id"                                    , null }
            , { "-acknowmode"                                   , null }
            , { "-rejectmessage"                                , null }
            , { "-dsnotreq"                                     , null }
            , { "-recipients"                                   , null }
            , { "-autoCreateKorrespondent"                      , null }
            , { "-to_department_id"                             , null }
            , { "-standart"                                     , null }
            , { "-from_department"                              , null }
            , { "-queue_record"                                 , null }
            , { "-npaurl"                                       , null }
            , { "-npacreate"                                    , null }
            , { "-nparevoke"                                    , null }
            , { "-npastageclose"                                , null }
            , { "-npastateregnumber"                            , null }
            , { "-npastateregdate"                              , null }
            , { "-npaduedate"                                   , null }
        };
        /// <summary>
        /// Keyed by CmdLineParam, so AddParam can spot a repeat of the same parameter.
        /// </summary>
        Dictionary<CmdLineParam, object> _AddedParams = new Dictionary<CmdLineParam, object>();

        public CmdLineCreator()
        {
          _ParamBuilder = new StringBuilder();
        }

        /// <summary>
        /// Builds a new string from the builder on each read.
        /// </summary>
        public string Result
        {
            get { return _ParamBuilder.ToString(); }
        }

        /// <summary>
        /// paramValue is not inspected here, so null or empty values pass validation.
        /// </summary>
        public void AddParam(CmdLineParam param, string paramValue)
        {
            // The repeat check runs before the switch, so a repeated parameter is reported as
            // "Already added" even when its value is otherwise supported.
            if (_AddedParams.ContainsKey(param))
              throw new ArgumentException(string.Format("Already added: {0}", param), "param");
            // Each listed case only breaks, which marks that member as accepted; the case list
            // does not have to match the keys of CONVERTER_PARAMS.
            switch (param)
            {
                case CmdLineParam.cs:
                    break;
                case CmdLineParam.documentID:
                    break;
                case CmdLineParam.action:
                    break;
                case CmdLineParam.path:
                    break;
                case CmdLineParam.parentID:
                    break;
                case CmdLineParam.tag:
                    break;
                case CmdLineParam.cultureID:
                    break;
                case CmdLineParam.senderAddress:
                    break;
                case CmdLineParam.xml_acknow_address:
                    break;
                case CmdLineParam.xml_document_id:
                    break;
                case CmdLineParam.xml_msg_id:
                    break;
                case CmdLineParam.xml_msg_acknow:
                    break;
                case CmdLineParam.drurl:
                    break;
                case CmdLineParam.drid:
                    break;
                case CmdLineParam.drpass:
                    break;
                case CmdLineParam.from_org_id:
                    break;
                case CmdLineParam.from_org_name:
                    break;
                case CmdLineParam.workdir:
                    break;
                // The enum member here is signuser, while the text table holds "-signrecord"; the
                // two are not linked by any code in this class.
                case CmdLineParam.signuser:
                    break;
                case CmdLineParam.to_org_name:
                    break;
                case CmdLineParam.to_org_id:
                    break;
                case CmdLineParam.acknowmode:
                    break;
                case CmdLineParam.rejectmessage:
                    break;
                case CmdLineParam.dsnotreq:
                    break;
                case CmdLineParam.recipients:
                    break;
                case CmdLineParam.autoCreateKorrespondent:
                    break;
                case CmdLineParam.to_department_id:
                    break;
                case CmdLineParam.standart:
                    break;
                case CmdLineParam.from_department:
                    break;
                case CmdLineParam.queue_record:
                    break;
                case CmdLineParam.npaurl:
                    break;
                // npacreate is the last accepted NPA member; npaurl and npacreate are the only NPA
                // entries with a case.
                case CmdLineParam.npacreate:
                    break;
                // Any CmdLineParam value without a case above, including any numeric value cast to
                // the enum, ends up here and throws with the value in the message.
                default:
                    throw new ArgumentException(string.Format("Not supported: {0}", param), "param");
            }

        }

    }
}
