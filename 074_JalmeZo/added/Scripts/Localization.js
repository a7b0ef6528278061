/* The routes module's texts (074, Scripts.Localization.js), which its views and scripts show. */
var RoutesLocalizationText = {
	SendToRoute: 'Send on a route',
	Send: 'Send',
	SelectRouteTemplate: 'Choose one route template.',
	RoutePoint: 'Route point',
	FailedCreateRoutePoint: 'The route point was not created',
	ChangeResolution: 'Change the resolution',
	ResolutionChanged: 'The resolution is changed',
	RouteLockSettingsDialogTitle: 'Route lock settings',
	RoutePointLockSetting: 'Route point lock setting',
	RoutePointLockSettingsDialogTitle: 'Route point lock settings',
	Routes: 'Routes',
	StopRoute: 'Stop the route',
	DeleteRoute: 'Delete the route'
};
