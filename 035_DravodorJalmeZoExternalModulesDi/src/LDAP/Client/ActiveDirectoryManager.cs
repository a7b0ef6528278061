/*
 * Queries Active Directory through System.DirectoryServices: it finds a domain controller for the
 * current or a named domain, turns Domain objects into DomainDescriptor values (domain name plus
 * the path of the domain's DirectoryEntry), and runs paged LDAP searches whose results are wrapped
 * one by one. Every public member except the null-argument check catches any exception, writes it
 * with TraceSource.Instance.TraceError and returns null or whatever it had collected so far.
 * Callers therefore see failures only as missing, empty or partial data, never as exceptions.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;

using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Client
{
	public class ActiveDirectoryManager : DisposableMarshalByRefObject, Interfaces.IActiveDirectoryManager
	{
		#region IActiveDirectoryManager Members

		/// <summary>
		/// Returns the descriptor of the domain served by a controller found for the current
		/// security context, or null when locating the controller or reading its domain fails.
		/// </summary>
		public Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.Interfaces.DomainDescriptor Domain
		{
			get
			{
				try
				{
					using (var dc = DomainController.FindOne(new DirectoryContext(DirectoryContextType.Domain)))
					{
						// The descriptor is built while the controller is still inside its using
						// block, because dc.Domain is read from the controller before it is
						// disposed.
						return _CreateDomainDescriptor(dc.Domain);
					}
				}
				catch (Exception exception)
				{
					TraceSource.Instance.TraceError(exception.ToString());
				}
				return null;
			}
		}

		/// <summary>
		/// Throws only for a null argument. Any other failure is traced and gives an empty or
		/// partial array. Only the immediate children of the domain are returned, not
		/// grandchildren.
		/// </summary>
		public Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.Interfaces.DomainDescriptor[] GetSubDomains(Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.Interfaces.DomainDescriptor domain)
		{
			if (domain == null)
				throw new ArgumentNullException("domain");

			var subDomains = new List<Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.Interfaces.DomainDescriptor>();
			try
			{
				// The descriptor's string form is used as the domain name for the directory
				// context.
				using (var dc = DomainController.FindOne(new DirectoryContext(DirectoryContextType.Domain, domain.ToString())))
				{
					var domainList = new List<Domain>();
					_FillDomain(dc.Domain, ref domainList);

					for (int i = 0; i < domainList.Count; i++)
					{
						subDomains.Add(_CreateDomainDescriptor(domainList[i]));
					}
				}
			}
			catch (Exception exception)
			{
				TraceSource.Instance.TraceError(exception.ToString());
			}
			return subDomains.ToArray();
		}

		/// <summary>
		/// Same search as FindObjects, but rooted at a raw LDAP URL instead of a descriptor's Url.
		/// </summary>
		public Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.Interfaces.ActiveDirectoryResultPropertyCollection[] FindObjects2(
			string url,
			string filter,
			System.DirectoryServices.SearchScope searchScope,
			params string[] propertyNames)
		{
			var result = new List<Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.Interfaces.ActiveDirectoryResultPropertyCollection>();
			try
			{
				using (var directoryEntry = new DirectoryEntry(url))
				{
					using (var searcher = new DirectorySearcher())
					{
						// A nonzero PageSize makes DirectorySearcher use paged search, so result
						// sets larger than the server's size limit are still returned in full,
						// 1000 entries per page.
						searcher.PageSize = 1000;
						searcher.SearchRoot = directoryEntry;
						searcher.Filter = filter;
						searcher.SearchScope = searchScope;
						// With no property names, PropertiesToLoad stays empty and the searcher
						// loads every property of each result.
						if (propertyNames != null && propertyNames.Length > 0)
							searcher.PropertiesToLoad.AddRange(propertyNames);

						// SearchResultCollection holds unmanaged resources, which is why it is
						// disposed here. If enumeration throws partway through, the entries
						// already added are still returned.
						using (var searchResults = searcher.FindAll())
						foreach (SearchResult sr in searchResults)
						{
							result.Add(new Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.Interfaces.ActiveDirectoryResultPropertyCollection(sr.Properties));
						}
					}
				}
			}
			catch (Exception exception)
			{
				TraceSource.Instance.TraceError(exception.ToString());
			}
			return result.ToArray();
		}

		/// <summary>
		/// A null descriptor throws NullReferenceException inside the try when Url is read, so the
		/// caller gets an empty array and a trace entry, not an exception.
		/// </summary>
		public Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.Interfaces.ActiveDirectoryResultPropertyCollection[] FindObjects(
			Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.Interfaces.DomainDescriptor domainDescriptor,
			string filter,
			System.DirectoryServices.SearchScope searchScope,
			params string[] propertyNames)
		{
			var result = new List<Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.Interfaces.ActiveDirectoryResultPropertyCollection>();
			try
			{
				using (var directoryEntry = new DirectoryEntry(domainDescriptor.Url))
				{
					using (var searcher = new DirectorySearcher())
					{
						searcher.PageSize = 1000;
						searcher.SearchRoot = directoryEntry;
						searcher.Filter = filter;
						searcher.SearchScope = searchScope;
						if (propertyNames != null && propertyNames.Length > 0)
							searcher.PropertiesToLoad.AddRange(propertyNames);

						using (var searchResults = searcher.FindAll())
						foreach (SearchResult sr in searchResults)
						{
							result.Add(new Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.Interfaces.ActiveDirectoryResultPropertyCollection(sr.Properties));
						}
					}
				}
			}
			catch (Exception exception)
			{
				TraceSource.Instance.TraceError(exception.ToString());
			}
			return result.ToArray();
		}

		/// <summary>
		/// Returns null for a null or empty input. Otherwise it returns one inner array per
		/// descriptor, in the same order; a failing domain yields an empty inner array and the
		/// remaining domains are still searched.
		/// </summary>
		public Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.Interfaces.ActiveDirectoryResultPropertyCollection[][] FindObjects(
			Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.Interfaces.DomainDescriptor[] domainDescriptors,
			string filter,
			System.DirectoryServices.SearchScope searchScope,
			params string[] propertyNames)
		{
			if (domainDescriptors == null || domainDescriptors.Length == 0)
				return null;

			var result =
				new List<Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.Interfaces.ActiveDirectoryResultPropertyCollection[]>();
			for (int i = 0; i < domainDescriptors.Length; i++)
			{
				result.Add(FindObjects(domainDescriptors[i], filter, searchScope, propertyNames));
			}

			return result.ToArray();
		}

		#endregion

		#region Utilities

		private Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.Interfaces.DomainDescriptor _CreateDomainDescriptor(System.DirectoryServices.ActiveDirectory.Domain domain)
		{
			return new Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.Interfaces.DomainDescriptor(domain.Name, _GetDomainPath(domain));
		}

		/// <summary>
		/// Appends the direct children of the domain to the list without recursing. An error while
		/// reading Children is traced and swallowed, so the list may be partly filled.
		/// </summary>
		private void _FillDomain(Domain domain, ref List<Domain> subDomains)
		{
			if (subDomains == null)
				throw new ArgumentNullException("subDomains");

			try
			{
				var children = domain.Children;
				if (children != null)
				{
					for (int i = 0; i < children.Count; i++)
					{
						subDomains.Add(children[i]);
					}
				}
			}
			catch (Exception exception)
			{
				TraceSource.Instance.TraceError(exception.ToString());
			}
		}

		/// <summary>
		/// Exceptions here are not caught locally; they reach the catch block of the public caller.
		/// The entry is disposed after its Path has been read.
		/// </summary>
		private string _GetDomainPath(Domain domain)
		{
			using (DirectoryEntry directoryEntry = domain.GetDirectoryEntry())
			{
				return directoryEntry.Path;
			}
		}

		#endregion
	}
}
