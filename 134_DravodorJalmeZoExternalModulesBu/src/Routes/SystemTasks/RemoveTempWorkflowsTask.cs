/*
 * Deletes route objects held in routes storage containers, together with their route points.
 * Execute finds the candidates once, then deletes them in batches of ten, stopping once more than
 * twenty minutes have passed. Candidates not reached stay in place. Exceptions are caught and
 * traced, so a failing run does not throw to its caller.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.SystemTasks {
    using System;
    using System.Collections.Generic;

    using DS;

    using Dravodor.JalmeZo.ApplicationServer;
    using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
    using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;


    /// <summary>
    /// Класс для удаления устаревших (старше 90 дней) временных рабочих процессов. 
    /// </summary>
    internal class RemoveTempWorkflowsTask {
	/// <summary>
	/// Через 90 дней
	/// </summary>
	private const int _DAYS_AGO = 90;

	/// <summary>
	/// Максимальная продолжительность работы за раз. Если привышено, то выход
	/// </summary>
	private const int _MAX_WORK_TIME_MINUTES = 20;

	/// <summary>
	/// Number of workflows passed to each _Delete call.
	/// </summary>
	private const int _BLOCK_COUNT = 10;

	private ISession _Session;



	public RemoveTempWorkflowsTask(ISession session) {
	    _Session = session ?? throw new ArgumentNullException("session");
	}


	/// <summary>
	/// Основной метод
	/// </summary>
	public void Execute() {
	    int deleteCount = 0;

	    TraceSources.Routes.Instance.TraceInformation("Remove temp workflows task start...");
	    try {
		DateTime startTime = DateTime.Now;

		TimeSpan diffFromToday = new TimeSpan(_DAYS_AGO, 0, 0, 0);

		// найти старые рабочие процессы
		OID[] deleteWorkflows = _FindWorkflows(diffFromToday);

		// With no candidates the method returns early, but the finally block still traces the
		// finish line.
		if (deleteWorkflows == null || deleteWorkflows.Length == 0)
		    return;

		List<OID> queue = new List<OID>(_BLOCK_COUNT);

		foreach (OID workflowID in deleteWorkflows) {
		    queue.Add(workflowID);

		    if (queue.Count == _BLOCK_COUNT) {
			_Delete(queue.ToArray());
			deleteCount += queue.Count;

			queue.Clear();
		    }

		    // The time check runs after each item is queued. When it stops the loop, at most nine
		    // items are still queued, and they are deleted below; the limit can be exceeded by the
		    // time one delete takes.
		    if ((DateTime.Now - startTime).TotalMinutes > _MAX_WORK_TIME_MINUTES) {
			TraceSources.Routes.Instance.TraceInformation("time elapsed, exiting");
			break;
		    }
		}

		// Flushes the last partial batch; for example, 23 candidates give two batches of ten and
		// one of three.
		if (queue.Count > 0) {
		    _Delete(queue.ToArray());
		    deleteCount += queue.Count;
		}

		TraceSources.Routes.Instance.TraceInformation(string.Format("Removed {0} workflows.", deleteCount));
	    } catch (Exception ex) {
		TraceSources.Routes.Instance.TraceError(string.Format("Remove temp workflows task: {0}", ex));
	    } finally {
		TraceSources.Routes.Instance.TraceInformation("Remove temp workflows task finished");
	    }
	}


	private OID[] _FindWorkflows(TimeSpan diffFromToday) {
	    var now = DateTime.Now;

	    // The cutoff is local now minus 90 days.
	    DateTime searchForStartDate = now - diffFromToday;

	    PropertyRestrictionHelper dateRestriction4wf = new PropertyRestrictionHelper(
		Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route.Attributes.StartDate.Tag, searchForStartDate, DS.relopLT.ConstVal);

	    TableRestrictionHelper restriction = new TableRestrictionHelper(DS.resAND.ConstVal, dateRestriction4wf);

	    PropertyRestrictionHelper allowRemovingRestriction = new PropertyRestrictionHelper(
		Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route.Attributes.AllowAutomaticRemoving.Tag, true, DS.relopEQ.ConstVal);

	    TableRestrictionHelper restriction2 = new TableRestrictionHelper(DS.resAND.ConstVal, allowRemovingRestriction);

	    // A route matches when either condition holds: its start date is before the cutoff, or its
	    // automatic removal flag is true. With the flag set, a route started yesterday is selected
	    // too.
	    TableRestrictionHelper restriction3 = new TableRestrictionHelper(DS.resOR.ConstVal, restriction2, restriction);

	    // Searches objects in the Routes attribute of routes storage containers, with no sort
	    // order.
	    return _Session.ObjectDataManager.GetObjectsInContainers(
		new TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutesStorage.Attributes.Routes.Tag }, restriction3, default(DS.SortOrderSet));
	}

	private void _Delete(OID[] ids) {
	    IObjectDataManager wm = _Session.ObjectDataManager;

	    // удалить все РТ в каталоге точек маршрута
	    OID[] routePoints = wm.GetChildren(ids, new TPropertyTag[] {
		Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route.Attributes.RoutePoints.Tag }, default(DS.TableRestriction));

	    // Route points are deleted before their routes; a batch with no points skips this call.
	    if (routePoints != null && routePoints.Length > 0)
		wm.DeleteObjects(routePoints);

	    // удалить РП
	    wm.DeleteObjects(ids);

	    foreach (OID id in ids)
		TraceSources.Routes.Instance.TraceInformation("Removed workflow: " + id.ToStringRepresentation());
	}
    }

}
