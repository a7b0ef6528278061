/* The routes module's add point dialogs (074, Scripts.AddRoutePointWizzard.js), which no file held, in their plainest form.
   ShowDialogAddRoutePoint (the route constructor's Add point, Views/Route/_RouteControl): the user chooses one of the categories the
   route's points may have (ObjectForm/AvailableCategoriesOIDs, 140's choiceCategory), the point is made in the route
   (Routes/CreateRoutePoint) and completed gets its item (Routes/GetRoutePointItemInfo: result, the point's item as JSON).
   ShowDialogAddExecutonRoutePonit (a resolution's Add executors, Views/Resolution/_ResolutionPointToolBar): the executors are chosen
   in the routes' employee picker (Routes/RouteEmployeeSelectContianerControl), each gets a point of the given category after the
   current point (Routes/AddNextRoutePoint, one a call), then completed is called. */
function _routesAnswer(title, answer, done) {
	if (answer && answer.result === false)
		ShowException(title, answer.message, answer.internalError);
	else
		done(answer);
}

function ShowDialogAddRoutePoint(options, completed) {
	var title = RoutesLocalizationText.RoutePoint;
	$.post(getBaseURL() + 'ObjectForm/AvailableCategoriesOIDs', { parentObjectOID: options.RouteOID, tag: options.Tag, includeAbstractCategories: false }, function (categories) {
		_routesAnswer(title, categories, function () {
			choiceCategory(categories.result, function (categoryOID) {
				$.post(getBaseURL() + 'Routes/CreateRoutePoint', { routeOID: options.RouteOID, routePointCategoryOID: categoryOID }, function (created) {
					_routesAnswer(RoutesLocalizationText.FailedCreateRoutePoint, created, function () {
						$.post(getBaseURL() + 'Routes/GetRoutePointItemInfo', { routePointOID: created.result.pointOID }, function (info) {
							_routesAnswer(title, info, completed);
						}, 'json');
					});
				}, 'json');
			});
		});
	}, 'json');
}

function ShowDialogAddExecutonRoutePonit(options, completed) {
	var $dialog = $.simpleAcceptDialog({
		Title: options.Title,
		Accept: function ($wizzardDialog) {
			var name = $wizzardDialog.find('.SelectObjectDisplayNames').data('selectesoids');
			var executors = (name && window[name]) || [];
			if (executors.length == 0)
				return;
			// The manager makes one point a call, for the first executor with none among PointsOIDs: called once per executor.
			var points = [];
			var next = function (index) {
				if (index == executors.length) {
					if (completed)
						completed();
					return;
				}
				$.ajax({
					type: 'POST',
					url: getBaseURL() + 'Routes/AddNextRoutePoint',
					data: $.postify({ DocumentOID: options.DocumentOID, RouteOID: options.RouteOID, RoutePointCategoryOID: options.RoutePointCategoryOID,
						CurentRoutePointOID: options.CurentRoutePointOID, SelectedExecutorsOIDs: executors, PointsOIDs: points }),
					dataType: 'json',
					success: function (answer) {
						_routesAnswer(options.Title, answer, function () {
							points = points.concat(answer.result.pointsOIDs || []);
							next(index + 1);
						});
					}
				});
			};
			next(0);
		},
		ShowPage: function ($wizzardDialog, compliteCallBack) {
			$.ajax({
				type: 'POST',
				url: getBaseURL() + 'Routes/RouteEmployeeSelectContianerControl',
				data: $.postify({ MultiSelect: true, SelectedObjectsOIDsText: [], RoutePointCategoryOIDText: options.RoutePointCategoryOID, IconSize: 16 }),
				success: function (html) {
					$wizzardDialog.setPageData(html);
					compliteCallBack();
				}
			});
		}
	});
	$dialog.dialog('option', 'width', 800);
	return $dialog;
}
