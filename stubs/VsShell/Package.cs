// Stand-in for the Package and OleMenuCommandService classes of Visual Studio's managed package
// framework (Microsoft.VisualStudio.Shell.15.0), whose real build needs WPF at run time.
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;

namespace Microsoft.VisualStudio.Shell
{
	public abstract class Package : IServiceProvider
	{
		private IServiceProvider site;
		private OleMenuCommandService menuCommandService;
		private readonly Dictionary<Type, DialogPage> pages = new Dictionary<Type, DialogPage>();

		// What IVsPackage.SetSite does.
		public int SetSite(IServiceProvider serviceProvider)
		{
			site = serviceProvider;
			Initialize();
			return VSConstants.S_OK;
		}

		protected virtual void Initialize()
		{
		}

		protected object GetService(Type serviceType)
		{
			return ((IServiceProvider)this).GetService(serviceType);
		}

		object IServiceProvider.GetService(Type serviceType)
		{
			if (serviceType == typeof(IMenuCommandService))
				return menuCommandService ?? (menuCommandService = new OleMenuCommandService(this));
			return site?.GetService(serviceType);
		}

		// One page per type, loaded from storage when it is first made.
		protected DialogPage GetDialogPage(Type pageType)
		{
			if (!pages.TryGetValue(pageType, out var page))
			{
				page = (DialogPage)Activator.CreateInstance(pageType);
				page.LoadSettingsFromStorage();
				pages[pageType] = page;
			}
			return page;
		}

		// What IVsPackage.GetPropertyPage does: hands the host the page that Tools > Options shows.
		public DialogPage GetPropertyPage(Type pageType)
		{
			return GetDialogPage(pageType);
		}
	}

	public class OleMenuCommandService : MenuCommandService
	{
		public OleMenuCommandService(IServiceProvider serviceProvider) : base(serviceProvider)
		{
		}
	}
}
