using System.Windows.Forms;

namespace TorlaTra.ZenCoding
{
	/// <summary>
	/// Window of the General page: chooses the quote character written around attribute values.
	/// </summary>
	public class OptionsForm : UserControl
	{
		internal OptionsPage optionsPage;

		public void Initialize()
		{
			var quotes = new GroupBox { Text = "Quote character", Dock = DockStyle.Top, Height = 80 };
			foreach (var quote in new[] { '"', '\'' })
			{
				var radio = new RadioButton { Text = quote.ToString(), Left = 12, Top = 20 + 25 * quotes.Controls.Count };
				radio.Checked = quote == optionsPage.QuoteStyle;
				radio.CheckedChanged += (sender, e) =>
				{
					if (radio.Checked)
						optionsPage.QuoteStyle = quote;
				};
				quotes.Controls.Add(radio);
			}
			Controls.Add(quotes);
		}
	}
}
