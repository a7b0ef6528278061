/*
 * Translates the web API's task type enumeration into the routing module's task type and route
 * type enumerations, using two stateless static switch methods. ConverterTaskTypesToSEV covers
 * seven web types and pairs each with a route type, while ConverterTaskTypesForResolutionToSEV
 * covers only the three execution variants and yields no route type. Both follow the Try pattern:
 * the out values are set to defaults first, and the bool result tells the caller whether they were
 * replaced. Neither method throws, so an unknown enum value simply produces false.
 */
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
                    /// for unmapped types, leaving the task type and the route type at their
                    /// defaults.
                    /// </summary>
                    public static bool ConverterTaskTypesToSEV(WebApi.Interfaces.Routes.TaskTypes taskType, out ExternalModules.EDMS.Routing.Utils.TaskTypes taskTypeSEV, out ExternalModules.EDMS.Routing.Utils.RouteTypes routeTypesSEV) {
                        // Both out parameters must be assigned before any return, so defaults are
                        // set up front; the default branch then returns false without touching
                        // them, which is what callers see for an unmapped type.
                        taskTypeSEV = default(ExternalModules.EDMS.Routing.Utils.TaskTypes);
                        routeTypesSEV = default(ExternalModules.EDMS.Routing.Utils.RouteTypes);
                        // Each case sets both outputs and returns true at once, so no case falls
                        // through to another.
                        switch (taskType) {
                            case WebApi.Interfaces.Routes.TaskTypes.Approval:
                                taskTypeSEV = ExternalModules.EDMS.Routing.Utils.TaskTypes.Approval;
                                routeTypesSEV = ExternalModules.EDMS.Routing.Utils.RouteTypes.ApprovalRoute;
                                return true;
                            case WebApi.Interfaces.Routes.TaskTypes.Signature:
                                taskTypeSEV = ExternalModules.EDMS.Routing.Utils.TaskTypes.Signature;
                                routeTypesSEV = ExternalModules.EDMS.Routing.Utils.RouteTypes.SignatureRoute;
                                return true;
                            case WebApi.Interfaces.Routes.TaskTypes.Resolution:
                                taskTypeSEV = ExternalModules.EDMS.Routing.Utils.TaskTypes.Resolution;
                                // Resolution has no route type of its own and shares
                                // ExecutionRoute with the three execution variants below; four web
                                // types thus land on one route type, and only the task type tells
                                // them apart.
                                routeTypesSEV = ExternalModules.EDMS.Routing.Utils.RouteTypes.ExecutionRoute;
                                return true;
                            case WebApi.Interfaces.Routes.TaskTypes.Registration:
                                taskTypeSEV = ExternalModules.EDMS.Routing.Utils.TaskTypes.Registration;
                                routeTypesSEV = ExternalModules.EDMS.Routing.Utils.RouteTypes.RegistrationRoute;
                                return true;
                            case WebApi.Interfaces.Routes.TaskTypes.ExecutionAutoClose:
                                taskTypeSEV = ExternalModules.EDMS.Routing.Utils.TaskTypes.ExecutionAutoClose;
                                routeTypesSEV = ExternalModules.EDMS.Routing.Utils.RouteTypes.ExecutionRoute;
                                return true;
                            // The web name ExecutionHandClosing maps to a routing member with
                            // different wording, ExecutionManualClose; the pairing comes from this
                            // case, not from matching names.
                            case WebApi.Interfaces.Routes.TaskTypes.ExecutionHandClosing:
                                taskTypeSEV = ExternalModules.EDMS.Routing.Utils.TaskTypes.ExecutionManualClose;
                                routeTypesSEV = ExternalModules.EDMS.Routing.Utils.RouteTypes.ExecutionRoute;
                                return true;
                            case WebApi.Interfaces.Routes.TaskTypes.ExecutionExamination:
                                taskTypeSEV = ExternalModules.EDMS.Routing.Utils.TaskTypes.Examination;
                                routeTypesSEV = ExternalModules.EDMS.Routing.Utils.RouteTypes.ExecutionRoute;
                                return true;
                            // Any value not listed ends here, including an integer cast to the
                            // enum that names no member.
                            default:
                                return false;
                        }
                    }
                    
                    /// <summary>
                    /// A narrower mapping that accepts only the three execution types of
                    /// ConverterTaskTypesToSEV. Every other type returns false with the default
                    /// task type.
                    /// </summary>
                    public static bool ConverterTaskTypesForResolutionToSEV(WebApi.Interfaces.Routes.TaskTypes taskType, out ExternalModules.EDMS.Routing.Utils.TaskTypes taskTypeSEV) {
                        // Only the task type is produced here; a caller that also needs the route
                        // type has to use ConverterTaskTypesToSEV.
                        taskTypeSEV = default(ExternalModules.EDMS.Routing.Utils.TaskTypes);
                        switch (taskType) {
                            case WebApi.Interfaces.Routes.TaskTypes.ExecutionAutoClose:
                                taskTypeSEV = ExternalModules.EDMS.Routing.Utils.TaskTypes.ExecutionAutoClose;
                                return true;
                            case WebApi.Interfaces.Routes.TaskTypes.ExecutionHandClosing:
                                taskTypeSEV = ExternalModules.EDMS.Routing.Utils.TaskTypes.ExecutionManualClose;
                                return true;
                            case WebApi.Interfaces.Routes.TaskTypes.ExecutionExamination:
                                taskTypeSEV = ExternalModules.EDMS.Routing.Utils.TaskTypes.Examination;
                                return true;
                            // Approval, Signature, Registration and Resolution fall here and
                            // return false, even though ConverterTaskTypesToSEV maps them.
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
