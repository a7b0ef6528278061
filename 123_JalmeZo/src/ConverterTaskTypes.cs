#pragma warning disable 1591

namespace JalmeZo {
    namespace WebApi {
        namespace Data {
            namespace Routes {
                using WebApi.Interfaces.Routes;
                using ExternalModules = Dravodor.JalmeZo.ExternalModules;
                
                
                /// <summary>
                ///    Class for converting types of tasks in appropriate types for SEV.
                /// </summary>
                public static class ConverterTaskTypes {
                    
                    /// <summary>
                    /// Maps a web task type to a routing task type and route type. It returns false
                    /// for unmapped types, leaving the task type at its default and the route type
                    /// at RT_UNDEFINED.
                    /// </summary>
                    public static bool ConverterTaskTypesToSEV(WebApi.Interfaces.Routes.TaskTypes taskType, out ExternalModules.EDMS.Routing.Utils.TaskTypes taskTypeSEV, out ExternalModules.EDMS.Routing.Utils.RouteTypes routeTypesSEV) {
                        taskTypeSEV = default(ExternalModules.EDMS.Routing.Utils.TaskTypes);
                        routeTypesSEV = ExternalModules.EDMS.Routing.Utils.RouteTypes.RT_UNDEFINED;
                        switch (taskType) {
                            case WebApi.Interfaces.Routes.TaskTypes.TT_Forpublishspecialists:
                                taskTypeSEV = ExternalModules.EDMS.Routing.Utils.TaskTypes.TT_ACQUAINTANCE;
                                routeTypesSEV = ExternalModules.EDMS.Routing.Utils.RouteTypes.RT_ACQUAINTANCE;
                                return true;
                            case WebApi.Interfaces.Routes.TaskTypes.TT_Forapprovalspecialists:
                                taskTypeSEV = ExternalModules.EDMS.Routing.Utils.TaskTypes.TT_EXAMINATION;
                                routeTypesSEV = ExternalModules.EDMS.Routing.Utils.RouteTypes.RT_EXAMINATION;
                                return true;
                            case WebApi.Interfaces.Routes.TaskTypes.TT_Forsigningandapprovalofthemanagers:
                                taskTypeSEV = ExternalModules.EDMS.Routing.Utils.TaskTypes.TT_CO_SIGNING;
                                routeTypesSEV = ExternalModules.EDMS.Routing.Utils.RouteTypes.RT_CO_SIGNING;
                                return true;
                            case WebApi.Interfaces.Routes.TaskTypes.TT_Forexecution:
                                taskTypeSEV = ExternalModules.EDMS.Routing.Utils.TaskTypes.TT_APPROVAL;
                                routeTypesSEV = ExternalModules.EDMS.Routing.Utils.RouteTypes.RT_APPROVAL;
                                return true;
                            case WebApi.Interfaces.Routes.TaskTypes.TT_Forreviewing:
                                taskTypeSEV = ExternalModules.EDMS.Routing.Utils.TaskTypes.TT_RESOLVE;
                                // Several task types share RT_APPROVAL, so the route type alone
                                // does not identify the task type.
                                routeTypesSEV = ExternalModules.EDMS.Routing.Utils.RouteTypes.RT_APPROVAL;
                                return true;
                            case WebApi.Interfaces.Routes.TaskTypes.TT_Forperformedtheapproval:
                                taskTypeSEV = ExternalModules.EDMS.Routing.Utils.TaskTypes.TT_APPROVAL_PERFORMED;
                                routeTypesSEV = ExternalModules.EDMS.Routing.Utils.RouteTypes.RT_APPROVAL;
                                return true;
                            default:
                                return false;
                        }
                    }
                    
                    /// <summary>
                    /// A narrower mapping that accepts only the three types routed as approval in
                    /// ConverterTaskTypesToSEV. Every other type returns false with the default
                    /// task type.
                    /// </summary>
                    public static bool ConverterTaskTypesForResolutionToSEV(WebApi.Interfaces.Routes.TaskTypes taskType, out ExternalModules.EDMS.Routing.Utils.TaskTypes taskTypeSEV) {
                        taskTypeSEV = default(ExternalModules.EDMS.Routing.Utils.TaskTypes);
                        switch (taskType) {
                            case WebApi.Interfaces.Routes.TaskTypes.TT_Forexecution:
                                taskTypeSEV = ExternalModules.EDMS.Routing.Utils.TaskTypes.TT_APPROVAL;
                                return true;
                            case WebApi.Interfaces.Routes.TaskTypes.TT_Forreviewing:
                                taskTypeSEV = ExternalModules.EDMS.Routing.Utils.TaskTypes.TT_RESOLVE;
                                return true;
                            case WebApi.Interfaces.Routes.TaskTypes.TT_Forperformedtheapproval:
                                taskTypeSEV = ExternalModules.EDMS.Routing.Utils.TaskTypes.TT_APPROVAL_PERFORMED;
                                return true;
                            default:
                                return false;
                        }
                    }
                }
            }
        }
    }
}

#pragma warning restore 1591
