using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ApplicationServer.Tasks.DistributionDelegation
{
	/// <summary>
	/// Задача на рассмотрение делегирования плана-ознакомления
	/// </summary>
	/// <remarks>
	/// Задача создается при создании опции распределения с делегированем.
	/// Она висит у сотрудника, которому делегируют. Если задача рассмотрена, 
	/// то в случае ее выполнения опция распределения, отходящая делегату, 
	/// временнно переназначается сотруднику, который делегирует, чтобы он выполнил ознакомление
	/// </remarks>
	internal class DistributionDelegationTask : ITaskExecutor2
	{
		public ISession Session { get; set; }

		public void Execute(DS.OID taskOID)
		{
			// The option OID starts unspecified so the catch block can tell whether an error text
			// can be written onto the option.
			DS.OID parentOptionOID = Converters.OID.Unspecified;
			try
			{
				// Получаем отходящую опцию
				parentOptionOID = Session.ObjectDataManager.AccessControlManager.GetParent(taskOID);

				// Проверяем, что она относится к операции распределения с делегированием
				if (!Session.ObjectDataManager.CategoriesManager.AreObjectsBelongToCategory(new DS.OID[] { parentOptionOID },
					AccessControl.Roles.Schema.Categories.PlanOfDistributionDelegation.OID, true)[0])
					return;

				// Получаем отходящего сотрудника - владельца операции распределения с делегированием
				DS.OID employee = Session.ObjectDataManager.AccessControlManager.GetParent(parentOptionOID);

				// Проверяем, что это действительно сотрудник
				if (!Session.ObjectDataManager.CategoriesManager.AreObjectsBelongToCategory(new DS.OID[] { employee },
					AccessControl.Schema.Categories.CategoryUserOID, true)[0])
					return;

				// Получаем делегируемого
				DS.ObjectProperty[] props = Session.ObjectDataManager.GetProperties(parentOptionOID, new DS.TPropertyTag[] { AccessControl.Roles.Schema.PropertyTags.ProvisionDelegationToEmployee });

				// Without a delegate reference, or without a grant answer below, the task does
				// nothing.
				if (props == null || !props[0].PropertyTag.IsEquals(AccessControl.Roles.Schema.PropertyTags.ProvisionDelegationToEmployee))
					return;

				DS.OID delegateEmployee = props[0].Value.GetoidVal();

				// Получаем согласие на делегирование
				props = Session.ObjectDataManager.GetProperties(taskOID, new DS.TPropertyTag[] { AccessControl.Roles.Schema.PropertyTags.GrantDelegation });

				if (props == null || !props[0].PropertyTag.IsEquals(AccessControl.Roles.Schema.PropertyTags.GrantDelegation))
					return;

				// Если согласие на делегирование дано, пересоздадим объюекты авторизации для делегата
				if (props[0].Value.GetbVal())
				{
					// On acceptance the delegate is added to the employee's acting actors, and a
					// notice is written to the option.
					Session.ObjectDataManager.AddChild(employee, AccessControl.Roles.Schema.PropertyTags.ActingActors, delegateEmployee);

					// пишем текст тревоги/уведомления о принятии делегирования
					_SetErrorText(parentOptionOID, Resource.DelegationWasGrantedText);
				}
				// Иначе – удалим ссылки на делегата
				else
				{
					// On refusal the delegate link is removed and the option is deleted; a failed
					// delete is ignored.
					Session.ObjectDataManager.RemoveChild(employee, AccessControl.Roles.Schema.PropertyTags.ActingActors, delegateEmployee);

					try
					{
						Session.ObjectDataManager.DeleteObjects(new DS.OID[] { parentOptionOID });
					}
					catch { }
				}
			}
			catch (Exception ex)
			{
				// Errors are recorded on the option instead of being thrown, but only once the
				// option is known.
				if (!DS.OIDExtensions.IsEmptyOrUnspecified(parentOptionOID))
				{
					// пишем ошибку в свойство operationError
					_SetErrorText(parentOptionOID, string.Format(Resource.ErrorText, ex.Message));
				}
			}
		}

		private void _SetErrorText(DS.OID parentOID, string errorText)
		{
			Session.ObjectDataManager.SetProperties(parentOID, new DS.ObjectProperty[] {
					ObjectPropertyBuilder.Create(errorText, AccessControl.Roles.Schema.PropertyTags.TextError)});
		}


		public void Dispose()
		{

		}
	}
}
