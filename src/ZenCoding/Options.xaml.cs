using System.Windows;
using Microsoft.VisualStudio.Shell.Interop;
using System.IO;
using System;


namespace TorlaTra.ZenCoding
{
    /// <summary>
    /// Interaction logic for Options.xaml
    /// </summary>
    public partial class Options : Window
    {
        /// <summary>
        /// Settings store handed in by the caller and kept for the lifetime of the window.
        /// </summary>
        private readonly IVsWritableSettingsStore _settings;
        
      
        public Options(IVsWritableSettingsStore settings)
        {
            _settings = settings;

            
            
            InitializeComponent();
            
            try
            {

                // Relative path, so it resolves against the process working directory; read only
                // when there, and a failed read only shows the exception text in a message box.
                if (File.Exists("test.xml"))
                    using (var sr = new StreamReader("test.xml"))
                        sr.ReadToEnd();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

    }

   

   

    
}
