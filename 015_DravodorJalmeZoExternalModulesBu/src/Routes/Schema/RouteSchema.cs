using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema {
    /// <summary>
    /// Schema of the JalmeZo.Business logic.Routes.Department head category that manage
    /// head post of department.
    /// </summary>
    public static class DepartmentHead {
        /// <summary>
        /// Category from subscribe document description.
        /// </summary>
        public static class Category {
            /// <summary>
            /// Category name: JalmeZo.Business logic.Routes.Department head
            /// </summary>
            public const string Name = "JalmeZo.Business logic.Routes.Department head";

            /// <summary>
            /// Category ID: 0000000425D348E2E2B5487788440A54FFEC3FC9
            /// </summary>
            public static readonly DS.OID ID = OID.FromString("0000000425D348E2E2B5487788440A54FFEC3FC9");
        }

        /// <summary>
        /// Attributes of the category.
        /// </summary>
        public static class Attributes {
            /// <summary>
            /// Department what the user document linked with.
            /// </summary>
            public static class LinkedDepartment {
                /// <summary>
                /// Attribute name: Linked department
                /// </summary>
                public const string Name = "Linked department";

                /// <summary>
                /// Attribute tag: 0x224C0F00
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(575409920u);
            }
        }
    }

    /// <summary>
    /// Schema of the JalmeZo.Business logic.Routes.Folder.Month.Routes storage category that contains route
    /// families for the current month.
    /// </summary>
    public static class MonthStorage {
        /// <summary>
        /// Category from general schema.
        /// </summary>
        public static class Category {
            /// <summary>
            /// Category name: JalmeZo.Business logic.Routes.Folder.Month.Routes storage
            /// </summary>
            public const string Name = "JalmeZo.Business logic.Routes.Folder.Month.Routes storage";

            /// <summary>
            /// Category OID: 00000004492BF63BEFC14FA6872C6CD723C57496
            /// </summary>
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004492BF63BEFC14FA6872C6CD723C57496");
        }

        /// <summary>
        /// Attributes of the category.
        /// </summary>
        public static class Attributes {
            /// <summary>
            /// Routes.
            /// </summary>
            public static class Routes {
                /// <summary>
                /// Attribute name: Routes
                /// </summary>
                public const string Name = "Routes";

                /// <summary>
                /// Attribute tag: 0x852F1F00
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x852F1F00");

                /// <summary>
                /// Attribute OID: 00000004BE69BB55EFA6475D8856E5E3E6174242
                /// </summary>
                public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004BE69BB55EFA6475D8856E5E3E6174242");
            }
        }
    }

    /// <summary>
    /// Schema of the JalmeZo.Business logic.Routes.protection against modification fields of route category 
    /// that implement protection against modification fields of route functionality.
    /// </summary>
    public static class ProtectionAgainstModificationFieldsRoute {
        /// <summary>
        /// Category from protection against modification fields of route. 
        /// </summary>
        public static class Category {
            /// <summary>
            /// Category name: JalmeZo.Business logic.Routes.Protection against modification fields of route
            /// </summary>
            public const string Name = "JalmeZo.Business logic.Routes.Protection against modification fields of route";

            /// <summary>
            /// Category OID: 00000004735D977F5EC84F86B418E0C26CDDE7F5
            /// </summary>
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004735D977F5EC84F86B418E0C26CDDE7F5");
        }

        /// <summary>
        /// Attributes of the category.
        /// </summary>
        public static class Attributes {
            /// <summary>
            /// List of fields when is forbidden to modify.
            /// </summary>
            public static class AttributesForbiddenForModification {
                /// <summary>
                /// Attribute name: Attributes forbidden for modification
                /// </summary>
                public const string Name = "Attributes forbidden for modification";

                /// <summary>
                /// Attribute tag: 0x9FFF101E
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x9FFF101E");

                /// <summary>
                /// Attribute OID: 00000004A3E7BAE7F4B848F0999CD2E4F2F1EA5B
                /// </summary>
                public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004A3E7BAE7F4B848F0999CD2E4F2F1EA5B");
            }
        }
    }

    /// <summary>
    /// Schema of the JalmeZo.Business logic.Routes.Route.View category that implement
    /// additional view functionality for route.
    /// </summary>
    public static class RouteView {
        /// <summary>
        /// Category from route schema.
        /// </summary>
        public static class Category {
            /// <summary>
            /// Category name: JalmeZo.Business logic.Routes.Route.View
            /// </summary>
            public const string Name = "JalmeZo.Business logic.Routes.Route.View";

            /// <summary>
            /// Category uid: 0000000450F0197357914A6C84FC6C2912129536
            /// </summary>
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000450F0197357914A6C84FC6C2912129536");
        }
    }

    /// <summary>
    /// Schema of the JalmeZo.Business logic.Routes.Script route point category that implement
    /// script route point functionality.
    /// </summary>
    public static class ScriptRoutePoint {
        /// <summary>
        /// Category from general schema.
        /// </summary>
        public static class Category {
            /// <summary>
            /// Category name: JalmeZo.Business logic.Routes.Script route point
            /// </summary>
            public const string Name = "JalmeZo.Business logic.Routes.Script route point";

            /// <summary>
            /// Category OID: 00000004438C46BFA7C840888753DB44825FAAA5
            /// </summary>
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004438C46BFA7C840888753DB44825FAAA5");
        }

        /// <summary>
        /// Attributes of the category.
        /// </summary>
        public static class Attributes {
            /// <summary>
            /// Script that will be executed when route point is activated.
            /// </summary>
            public static class Script {
                /// <summary>
                /// Reuses the Script tag of the ObjectWithScript schema rather than defining its
                /// own, so a script route point keeps its script under the same property as any
                /// other object with a script. Any code that reads or writes scripts through
                /// ObjectWithScript also reaches this one. Changing the tag there changes it here
                /// as well. Defining a separate tag here would split the two, and scripts written
                /// through one tag would not be found through the other. The value is copied when
                /// this class is first initialized, which runs the ObjectWithScript schema's own
                /// initializer first. That is why no Name or OID sits beside this tag, unlike the
                /// other attributes in this file.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = ApplicationServer.Scripting.ServerSide.Schema.ObjectWithScript.Attributes.Script.Tag;
            }
        }
    }

    /// <summary>
    /// Schema of the JalmeZo.Business logic.Routes.Document category that implement
    /// route family of document functionality.
    /// </summary>
    public static class Document {
        /// <summary>
        /// Category from general schema.
        /// </summary>
        public static class Category {
            /// <summary>
            /// Category name: JalmeZo.Business logic.Routes.Document
            /// </summary>
            public const string Name = "JalmeZo.Business logic.Routes.Document";

            /// <summary>
            /// Category OID: 00000004D62C7982E36E45BAB697209FA7385DE6
            /// </summary>
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004D62C7982E36E45BAB697209FA7385DE6");
        }

        /// <summary>
        /// Attributes of the category.
        /// </summary>
        public static class Attributes {
            /// <summary>
            /// Route family linked with document.
            /// </summary>
            public static class Routes {
                /// <summary>
                /// Attribute name: Routes
                /// </summary>
                public static readonly string Name = "Routes";

                /// <summary>
                /// Attribute tag: 0x85421F00
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x85421F00");

                /// <summary>
                /// Attribute OID: 000000043834B319D9E14B8784A48016CEBAEC82
                /// </summary>
                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000043834B319D9E14B8784A48016CEBAEC82");
            }
        }
    }

    /// <summary>
    /// General schema of the JalmeZo.Business logic.Routes.Groups.Predefined container
    /// that stores predefined objects.
    /// </summary>
    public static class Groups {
        /// <summary>
        /// Predefined groups in JalmeZo.Business logic.Routes.Groups.Predefined.
        /// </summary>
        public static class Objects {
            /// <summary>
            /// Group RouteTemplateOperators OID: 00000000B234036ED325491580E07F2F0BE3ED07
            /// </summary>
            public static readonly DS.OID GroupRouteTemplateOperatorsOID = OID.FromString("00000000B234036ED325491580E07F2F0BE3ED07");

            /// <summary>
            /// Group ViewAllRoutes OID: 00000000B71FE9A3AC464782AEFE2AE9F53973A3
            /// </summary>
            public static readonly DS.OID GroupRouteViewAllRoutesOID = OID.FromString("00000000B71FE9A3AC464782AEFE2AE9F53973A3");

            /// <summary>
            /// Group DeleteRoutesInDocuments OID: 00000004F1921B289F4D428E818F804889D03535
            /// </summary>
            public static readonly DS.OID GroupDeleteRoutesInDocuments = OID.FromString("00000004F1921B289F4D428E818F804889D03535");

            /// <summary>
            /// Group PersonalWorkflowsOperators OID: 00000000D31B49B1202948F79019D5A6B5BB88AF
            /// </summary>
            public static readonly DS.OID GroupPersonalWorkflowsOperators = OID.FromString("00000000D31B49B1202948F79019D5A6B5BB88AF");

            /// <summary>
            /// Group SignRoutePointsWithDigitalSignature OID: 00000000E3C6D9D37B6E402A9B5D5F4D88B02D77
            /// </summary>
            public static readonly DS.OID GroupSignRoutePointsWithDigitalSignature = OID.FromString("00000000E3C6D9D37B6E402A9B5D5F4D88B02D77");

            /// <summary>
            /// Group SettingOfProtectionOfRoute OID: 00000004A65D099308294FEEA39190159E6AEB5E
            /// </summary>
            public static readonly DS.OID GroupSettingOfProtectionOfRoute = OID.FromString("00000004A65D099308294FEEA39190159E6AEB5E");

            /// <summary>
            /// Group WorkflowCancellation OID: 00000000F9EEB68FEA4A456491BD9EAD65E7FFA8
            /// </summary>
            public static readonly DS.OID GroupWorkflowCancellation = OID.FromString("00000000F9EEB68FEA4A456491BD9EAD65E7FFA8");
        }
    }

    /// <summary>
    /// General schema of the JalmeZo.Business logic.Routes.Route category that implement
    /// route functionality of document.
    /// </summary>
    public static class Route {
        /// <summary>
        /// Category from general schema.
        /// </summary>
        public static class Category {
            /// <summary>
            /// Category name: JalmeZo.Business logic.Routes.Route
            /// </summary>
            public const string Name = "JalmeZo.Business logic.Routes.Route";

            /// <summary>
            /// Category OID: 0000000453377BA4B31D457DB6454694E1DB8F62
            /// </summary>
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000453377BA4B31D457DB6454694E1DB8F62");
        }

        /// <summary>
        /// Attributes of the category.
        /// </summary>
        public static class Attributes {
            /// <summary>
            /// Workflow is canceled flag.
            /// </summary>
            public static class Cancelled {
                /// <summary>
                /// Property name: Cancelled workflow
                /// </summary>
                public const string Name = "Cancelled workflow";

                /// <summary>
                /// Property tag: 0x8246000B
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(2185625611u);
            }

            /// <summary>
            /// Workflow is removed flag.
            /// </summary>
            public static class Removed {
                /// <summary>
                /// Property name: Removed workflow
                /// </summary>
                public const string Name = "Removed workflow";

                /// <summary>
                /// Property tag: 0x8249000B
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(2185822219u);
            }

            /// <summary>
            /// Script of document route.
            /// </summary>
            public static class Script {
                /// <summary>
                /// Aliases the same ObjectWithScript Script tag used by Routes.ScriptRoutePoint and
                /// RoutePoint. A route, a route point and a script route point therefore all store
                /// their script under one property tag. The tag alone cannot tell which kind of
                /// object a script belongs to; the object's category has to do that. Keep all three
                /// aliases pointing at the same source. If one of them got its own tag, code that
                /// looks up a script by this shared tag would stop finding it on that kind of
                /// object. The field is static readonly, so it is fixed at type initialization and
                /// cannot be swapped out later at runtime.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = ApplicationServer.Scripting.ServerSide.Schema.ObjectWithScript.Attributes.Script.Tag;
            }

            /// <summary>
            /// Next routes attribute - route points that will be started after
            /// current record will be completed.
            /// </summary>
            public static class NextRoutes {
                /// <summary>
                /// Attribute name: Next routes
                /// </summary>
                public const string Name = "Next routes";

                /// <summary>
                /// Attribute tag: 0x85441F00
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x85441F00");

                /// <summary>
                /// Attribute OID: 000000041534B0BC3ABD4BFAB4967E5696A1AAC2
                /// </summary>
                public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000041534B0BC3ABD4BFAB4967E5696A1AAC2");
            }

            /// <summary>
            /// Route points linked with route point.
            /// </summary>
            public static class RoutePoints {
                /// <summary>
                /// Attribute name: Route points
                /// </summary>
                public const string Name = "Route points";

                /// <summary>
                /// Attribute tag: 0x85291F00
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x85291F00");

                /// <summary>
                /// Attribute OID: 00000004C67EFF707139493EBBEADDE79D824B0E
                /// </summary>
                public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004C67EFF707139493EBBEADDE79D824B0E");
            }

            /// <summary>
            /// Route point start date attribute.
            /// </summary>
            public static class StartDate {
                /// <summary>
                /// Attribute name: Start date
                /// </summary>
                public const string Name = "Start date";

                /// <summary>
                /// Attribute tag: 0x852A0040
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x852A0040");

                /// <summary>
                /// Attribute OID: 0000000452F1AABA285D48E48B3368B41A71C96F
                /// </summary>
                public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000452F1AABA285D48E48B3368B41A71C96F");
            }

            /// <summary>
            /// Finish date attribute.
            /// </summary>
            public static class FinishDate {
                /// <summary>
                /// Attribute name: Finish date
                /// </summary>
                public const string Name = "Finish date";

                /// <summary>
                /// Attribute tag: 0x852B0040
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x852B0040");

                /// <summary>
                /// Attribute OID: 00000004177B1E1173434EB7BBAC199F801AC8A2
                /// </summary>
                public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004177B1E1173434EB7BBAC199F801AC8A2");
            }

            /// <summary>
            /// Author attribute: user that causes route family starting.
            /// </summary>
            public static class Author {
                /// <summary>
                /// Attribute name: Author
                /// </summary>
                public const string Name = "Author";

                /// <summary>
                /// Attribute tag: 0x852C0F00
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x852C0F00");

                /// <summary>
                /// Attribute OID: 00000004A47A06DA231A4FB1942F2F491E4C2E64
                /// </summary>
                public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004A47A06DA231A4FB1942F2F491E4C2E64");
            }

            /// <summary>
            /// Linked document attribute.
            /// </summary>
            public static class LinkedDocument {
                /// <summary>
                /// Attribute name: Linked document
                /// </summary>
                public const string Name = "Linked document";

                /// <summary>
                /// Attribute tag: 0x80990F00
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x80990F00");

                /// <summary>
                /// Attribute OID: 0000000499F273A9C9524357858C0A961825731C
                /// </summary>
                public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000499F273A9C9524357858C0A961825731C");
            }

            /// <summary>
            /// Flag if route family state must be showed for all users.
            /// </summary>
            public static class ShowRouteForAllUsers {
                /// <summary>
                /// Attribute name: Show route for all users
                /// </summary>
                public const string Name = "Show route for all users";

                /// <summary>
                /// Attribute tag: 0x8207000B
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x8207000B");

                /// <summary>
                /// Attribute OID: 00000004F25775FF688D43D08125B0982FD1A749
                /// </summary>
                public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004F25775FF688D43D08125B0982FD1A749");
            }

            /// <summary>
            /// Linked document types attribute.
            /// </summary>
            public static class LinkedDocumentTypes {
                /// <summary>
                /// Attribute name: Linked document types
                /// </summary>
                public const string Name = "Linked document types";

                /// <summary>
                /// Attribute tag: 0x88881F00
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x88881F00");

                /// <summary>
                /// Attribute OID: 00000004B68546E3F1AC4EDEAC6DB265F9EF7239
                /// </summary>
                public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004B68546E3F1AC4EDEAC6DB265F9EF7239");
            }

            /// <summary>
            /// Flag if need immediately run route template.
            /// </summary>
            public static class ImmediatelyRunRouteTemplate {
                /// <summary>
                /// Attribute name: Immediately run the route template
                /// </summary>
                public const string Name = "Immediately run the route template";

                /// <summary>
                /// Attribute tag: 0x888B000B
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x888B000B");

                /// <summary>
                /// Attribute OID: 000000041F61D55317124D41AD239C87C065C2BF
                /// </summary>
                public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000041F61D55317124D41AD239C87C065C2BF");
            }

            /// <summary>
            /// Attribute what show that workflow could be automatically
            /// removed if remove criteria matches.
            /// </summary>
            public static class AllowAutomaticRemoving {
                /// <summary>
                /// Attribute name: Allow automatic removing
                /// </summary>
                public const string Name = "Allow automatic removing";

                /// <summary>
                /// Attribute tag: 0x144B000B
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(340459531u);
            }
        }
    }

    /// <summary>
    /// General schema of the JalmeZo.Business logic.Routes.Route point category that implement
    /// route of point functionality of document.
    /// </summary>
    public static class RoutePoint {
        /// <summary>
        /// Category from general schema.
        /// </summary>
        public static class Category {
            /// <summary>
            /// Category name: JalmeZo.Business logic.Routes.Route point
            /// </summary>
            public const string Name = "JalmeZo.Business logic.Routes.Route point";

            /// <summary>
            /// Category OID: 00000004CE48CCA256B84A0E9857B836D26AAD12
            /// </summary>
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004CE48CCA256B84A0E9857B836D26AAD12");
        }

        /// <summary>
        /// Attributes of the category.
        /// </summary>
        public static class Attributes {
            /// <summary>
            /// Coordination result text.
            /// </summary>
            public static class CoordinationResult {
                /// <summary>
                /// Property tag: 0x50B00F00
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x50B00F00");
            }

            /// <summary>
            /// Script of route point.
            /// </summary>
            public static class Script {
                /// <summary>
                /// Same alias as Route.Attributes.Script and ScriptRoutePoint.Attributes.Script:
                /// the tag comes from the ObjectWithScript schema and is not declared here.
                /// Changing that source schema moves the script property for route points as well.
                /// Other route point attributes in this class also share tag values with attributes
                /// in other schemas. Start date matches the route's Start date tag, and Linked
                /// document matches the statistics Document's Linked document tag. In those cases
                /// the category OID, not the tag, decides which schema an attribute belongs to.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = ApplicationServer.Scripting.ServerSide.Schema.ObjectWithScript.Attributes.Script.Tag;
            }

            /// <summary>
            /// Active sign of point.
            /// </summary>
            public static class Active {
                /// <summary>
                /// Property name: Active
                /// </summary>
                public const string Name = "Active";

                /// <summary>
                /// Property tag: 0x8531000B
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x8531000B");

                /// <summary>
                /// Property OID: 000000041B6C2B0A90464A7DAB6FE3EA2E679EB2
                /// </summary>
                public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000041B6C2B0A90464A7DAB6FE3EA2E679EB2");
            }

            /// <summary>
            /// Route points linked with current point
            /// </summary>
            public static class LinkedRoutePoints {
                /// <summary>
                /// Attribute name: Linked route points
                /// </summary>
                public const string Name = "Linked route points";

                /// <summary>
                /// Attribute tag: 0x85411F00
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x85411F00");

                /// <summary>
                /// Attribute OID: 00000004DFFFE6C4A5634B4F98F8754897CCD1BC
                /// </summary>
                public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004DFFFE6C4A5634B4F98F8754897CCD1BC");
            }

            /// <summary>
            /// Linked document.
            /// </summary>
            public static class LinkedDocument {
                /// <summary>
                /// Attribute name: Linked document
                /// </summary>
                public const string Name = "Linked document";

                /// <summary>
                /// Attribute tag: 0x81D80F00
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x81D80F00");

                /// <summary>
                /// Attribute OID: 000000048377A00458CF43A68EEDBAE41CD5A1BB
                /// </summary>
                public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000048377A00458CF43A68EEDBAE41CD5A1BB");
            }

            /// <summary>
            /// Route family what contains current route point.
            /// </summary>
            public static class Route {
                /// <summary>
                /// Attribute name: Route
                /// </summary>
                public const string Name = "Route";

                /// <summary>
                /// Attribute tag: 0x85430F00
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x85430F00");

                /// <summary>
                /// Attribute OID: 000000041BE246214EF14FA6B5B535ED743A5F33
                /// </summary>
                public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000041BE246214EF14FA6B5B535ED743A5F33");
            }

            /// <summary>
            /// Points what will be performed after point
            /// </summary>
            public static class NextRoutePoints {
                /// <summary>
                /// Attribute name: Next route points
                /// </summary>
                public const string Name = "Next route points";

                /// <summary>
                /// Attribute tag: 0x85401F00
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x85401F00");

                /// <summary>
                /// Attribute OID: 00000004F7EE33F98BE749B4A55723DD77E88BC9
                /// </summary>
                public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004F7EE33F98BE749B4A55723DD77E88BC9");
            }

            /// <summary>
            /// Start date of point.
            /// </summary>
            public static class StartDate {
                /// <summary>
                /// Attribute name: Start date
                /// </summary>
                public const string Name = "Start date";

                /// <summary>
                /// Attribute tag: 0x852A0040
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x852A0040");

                /// <summary>
                /// Attribute OID: 00000004530E730E0E6D41BFAD1D9F8685A34856
                /// </summary>
                public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004530E730E0E6D41BFAD1D9F8685A34856");
            }

            /// <summary>
            /// Finish date of point.
            /// </summary>
            public static class FinishDate {
                /// <summary>
                /// Attribute name: Finish date
                /// </summary>
                public const string Name = "Finish date";

                /// <summary>
                /// Attribute tag: 0x50A60040
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x50A60040");

                /// <summary>
                /// Attribute OID: 0000000488FE8A9BBC8049E8B75FC33E10D4AE29
                /// </summary>
                public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000488FE8A9BBC8049E8B75FC33E10D4AE29");
            }

            /// <summary>
            /// Autor of point.
            /// </summary>
            public static class Author {
                /// <summary>
                /// Attribute name: Author
                /// </summary>
                public const string Name = "Author";

                /// <summary>
                /// Attribute tag: 0x50870F00
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x50870F00");

                /// <summary>
                /// Attribute OID: 000000041467F53CABCC4ADB851A8DEF85957F59
                /// </summary>
                public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000041467F53CABCC4ADB851A8DEF85957F59");
            }

            /// <summary>
            /// Executor examination date.
            /// </summary>
            public static class ExecutorExaminationDate {
                /// <summary>
                /// Attribute name: Executor examination date
                /// </summary>
                public const string Name = "Executor examination date";

                /// <summary>
                /// Attribute tag: 0x50A40040
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x50A40040");

                /// <summary>
                /// Attribute OID: 00000004A32295FBEB30489B8AE3145501B6F166
                /// </summary>
                public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004A32295FBEB30489B8AE3145501B6F166");
            }

            /// <summary>
            /// Estimated finish date of route point.
            /// </summary>
            public static class EstimatedFinishDate {
                /// <summary>
                /// Attribute name: Estimated finish date
                /// </summary>
                public const string Name = "Estimated finish date";

                /// <summary>
                /// Attribute tag: 0x50A20040
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x50A20040");

                /// <summary>
                /// Attribute OID: 00000004CE1C726DCCF24DD6A96B833B9161C23F
                /// </summary>
                public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004CE1C726DCCF24DD6A96B833B9161C23F");
            }

            /// <summary>
            /// Route point executor.
            /// </summary>
            public static class Executor {
                /// <summary>
                /// Attribute name: Executor
                /// </summary>
                public const string Name = "Executor";

                /// <summary>
                /// Attribute tag: 0x50A10F00
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x50A10F00");

                /// <summary>
                /// Attribute OID: 0000000403467CDBA1534B8C96B76533BF12BE4F
                /// </summary>
                public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000403467CDBA1534B8C96B76533BF12BE4F");
            }

            /// <summary>
            /// Executors of route point.
            /// </summary>
            public static class Executors {
                /// <summary>
                /// Attribute name: Executors
                /// </summary>
                public const string Name = "Executors";

                /// <summary>
                /// Attribute tag: 0x68091F00
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x68091F00");

                /// <summary>
                /// Attribute OID: 0000000445A06D6B530147578847FF27265FE525
                /// </summary>
                public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000445A06D6B530147578847FF27265FE525");
            }

            /// <summary>
            /// Route point instruction.
            /// </summary>
            public static class Content {
                /// <summary>
                /// Attribute name: EDMS_FIELD_DOCUMENT_CONTENT
                /// </summary>
                public const string Name = "EDMS_FIELD_DOCUMENT_CONTENT";

                /// <summary>
                /// Attribute tag: 0x8065001E
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x8065001E");

                /// <summary>
                /// Attribute OID: 0000000489F0D025334E42D7A79D02AD10AA08FF
                /// </summary>
                public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000489F0D025334E42D7A79D02AD10AA08FF");
            }

            /// <summary>
            /// Contains a short description of the route point.
            /// </summary>
            public static class Subject {
                /// <summary>
                /// Attribute name: PR_SUBJECT
                /// </summary>
                public const string Name = "PR_SUBJECT";

                /// <summary>
                /// Attribute tag: 0x0037001E
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x0037001E");

                /// <summary>
                /// Attribute OID: 00000004CD6E50DD8F0C435E98F62882BE840F03
                /// </summary>
                public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004CD6E50DD8F0C435E98F62882BE840F03");
            }

            /// <summary>
            /// Contains a reference to OR-stage in route points that is created in CIP based on current route point.
            /// </summary>
            public static class ORStepInRoutePoints {
                /// <summary>
                /// Attribute name: OR-Step in route points
                /// </summary>
                public const string Name = "OR-Step in route points";

                /// <summary>
                /// Attribute tag: 0x807F000B
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x807F000B");

                /// <summary>
                /// Attribute OID: 000000040C4B2E763FF6407D8AE8A99E3AD9C0DE
                /// </summary>
                public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000040C4B2E763FF6407D8AE8A99E3AD9C0DE");
            }

            /// <summary>
            /// This flag says that the use of the result approval requires coordination in order to complete the route.
            /// </summary>
            public static class DoNotCloseRouteByResultApproval {
                /// <summary>
                /// Attribute name: Do not close route by result approval.
                /// </summary>
                public const string Name = "Do not close route by result approval";

                /// <summary>
                /// Attribute tag: 0x859F000B
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x859F000B");

                /// <summary>
                /// Attribute OID: 00000004AF113B33381C4A76BD62F3041920A2B9
                /// </summary>
                public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004AF113B33381C4A76BD62F3041920A2B9");
            }

            /// <summary>
            /// This flag says that the use of the sign with digital signature requires coordination in order to complete the route.
            /// </summary>
            public static class SignWithDigitalSignature {
                /// <summary>
                /// Attribute name: Sign point with digital signature.
                /// </summary>
                public const string Name = "Sign point with digital signature";

                /// <summary>
                /// Attribute tag: 0xA151000B
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0xA151000B");

                /// <summary>
                /// Attribute OID: 00000004A5D2F5BC49EC4688ADF974BD093CED21
                /// </summary>
                public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004A5D2F5BC49EC4688ADF974BD093CED21");
            }

            /// <summary>
            /// Activated container.
            /// </summary>
            public static class ActivatedContainer {
                /// <summary>
                /// Attribute name: Activated container
                /// </summary>
                public const string Name = "Activated container";

                /// <summary>
                /// Attribute tag: 0x3700001E
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x3700001E");

                /// <summary>
                /// Attribute OID: 0000000435D9A38BA513468DA947974990C8A065
                /// </summary>
                public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000435D9A38BA513468DA947974990C8A065");
            }
        }
    }

    /// <summary>
    /// Schema of the JalmeZo.Business logic.Routes.Folder.Year.Routes storage category that contains route
    /// month folders for the current year.
    /// </summary>
    public static class YearStorage {
        /// <summary>
        /// Category from general schema.
        /// </summary>
        public static class Category {
            /// <summary>
            /// Category name: JalmeZo.Business logic.Routes.Folder.Year.Routes storage
            /// </summary>
            public const string Name = "JalmeZo.Business logic.Routes.Folder.Year.Routes storage";

            /// <summary>
            /// Category OID: 0000000473EEE132DBC94F9A8FFF158631B3B18B
            /// </summary>
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000473EEE132DBC94F9A8FFF158631B3B18B");
        }

        /// <summary>
        /// Attributes of the category.
        /// </summary>
        public static class Attributes {
            /// <summary>
            /// Attribute name: Folders
            /// </summary>
            public static class Folders {
                /// <summary>
                /// Attribute name: Folders
                /// </summary>
                public const string Name = "Folders";

                /// <summary>
                /// Attribute tag: 0x360E1F00
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x360E1F00");

                /// <summary>
                /// Attribute OID: 000000041725E25F589745168A59B6C946D59AF5
                /// </summary>
                public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000041725E25F589745168A59B6C946D59AF5");
            }
        }
    }
}
