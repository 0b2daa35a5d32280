// Stand-in for the DialogPage class of Visual Studio's managed package framework: an options
// page whose public properties are kept in the current user's registry, one key per page type.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Microsoft.VisualStudio.Shell
{
	public class DialogPage : Component, IWin32Window
	{
		public IntPtr Handle => Window.Handle;

		protected virtual IWin32Window Window => null;

		private string KeyName => @"Software\VsShell\DialogPage\" + GetType().FullName;

		private PropertyDescriptorCollection Settings => TypeDescriptor.GetProperties(this,
			new Attribute[] { DesignerSerializationVisibilityAttribute.Visible });

		public virtual void LoadSettingsFromStorage()
		{
			using (var key = Registry.CurrentUser.OpenSubKey(KeyName))
			{
				foreach (PropertyDescriptor property in Settings)
				{
					if (!property.IsReadOnly && key?.GetValue(property.Name) is string value)
						property.SetValue(this, property.Converter.ConvertFromInvariantString(value));
				}
			}
		}

		public virtual void SaveSettingsToStorage()
		{
			using (var key = Registry.CurrentUser.CreateSubKey(KeyName))
			{
				foreach (PropertyDescriptor property in Settings)
				{
					if (!property.IsReadOnly)
						key.SetValue(property.Name, property.Converter.ConvertToInvariantString(property.GetValue(this)));
				}
			}
		}
	}
}
