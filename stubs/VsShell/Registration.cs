// Stand-ins for the registration attributes of Visual Studio's managed package framework, and
// for the two constants classes the package names; the host reads ProvideOptionPage.
using System;

namespace Microsoft.VisualStudio.Shell
{
	public sealed class InstalledProductRegistrationAttribute : Attribute
	{
		public InstalledProductRegistrationAttribute(string productName, string productDetails, string productId)
		{
		}

		public short IconResourceID { get; set; }
	}

	public sealed class ProvideMenuResourceAttribute : Attribute
	{
		public ProvideMenuResourceAttribute(string resourceID, int version)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class ProvideOptionPageAttribute : Attribute
	{
		/// <summary>
		/// This stub drops the two resource IDs and the automation flag, which the framework's
		/// attribute keeps as properties; only the type and the names can be read back.
		/// </summary>
		public ProvideOptionPageAttribute(Type pageType, string categoryName, string pageName,
			short categoryResourceID, short pageNameResourceID, bool supportsAutomation)
		{
			PageType = pageType;
			CategoryName = categoryName;
			PageName = pageName;
		}

		public Type PageType { get; }
		public string CategoryName { get; }
		public string PageName { get; }
	}

	public sealed class PackageRegistrationAttribute : Attribute
	{
		public bool UseManagedResourcesOnly { get; set; }
	}
}

namespace Microsoft.VisualStudio
{
	public static class VSConstants
	{
		public const int S_OK = 0;
	}
}

namespace Microsoft.VisualStudio.TextManager.Interop
{
	public static class Constants
	{
	}
}
