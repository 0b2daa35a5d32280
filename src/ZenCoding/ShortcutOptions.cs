/*
 * Lists the page's shortcuts above two text boxes and Add and Remove buttons. Each click changes
 * the entries through optionsPage and then rebuilds the list from optionsPage.ShortCuts, so the
 * list shows what the page holds. Initialize needs optionsPage set first, because it fills the
 * list at once.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TorlaTra.ZenCoding
{
	/// <summary>
	/// Window of the ShortCuts page: lists, adds and removes the "code|zen" abbreviations.
	/// </summary>
	public class ShortcutOptions : UserControl
	{
		internal ShortCutOptionsPage optionsPage;
		private readonly ListView list = new ListView { View = View.Details, FullRowSelect = true, MultiSelect = false, Bounds = new Rectangle(8, 8, 360, 160) };

		public void Initialize()
		{
			list.Columns.Add("Code", 100);
			list.Columns.Add("Zen", 240);
			// The Name values let tests find these boxes by name.
			var code = new TextBox { Name = "Code", Bounds = new Rectangle(8, 176, 100, 20) };
			var zen = new TextBox { Name = "Zen", Bounds = new Rectangle(116, 176, 160, 20) };
			var add = new Button { Text = "Add", Bounds = new Rectangle(284, 174, 40, 24) };
			var remove = new Button { Text = "Remove", Bounds = new Rectangle(8, 206, 80, 24) };
			add.Click += (sender, e) =>
			{
				// An entry needs both parts; with either one empty nothing is added, but the list
				// is still refilled.
				if (code.Text.Length > 0 && zen.Text.Length > 0)
					optionsPage.AddShortCuts(code.Text + "|" + zen.Text);
				Fill();
			};
			remove.Click += (sender, e) =>
			{
				foreach (ListViewItem item in list.SelectedItems)
					optionsPage.RemoveShortCut(item.Text, item.SubItems[1].Text);
				Fill();
			};
			Controls.AddRange(new Control[] { list, code, zen, add, remove });
			Fill();
		}

		private void Fill()
		{
			list.Items.Clear();
			foreach (var entry in optionsPage.ShortCuts)
			{
				var shortCut = new ZenShortcut(entry);
				list.Items.Add(new ListViewItem(new[] { shortCut.ShortCutName, shortCut.ZenCode }));
			}
		}
	}
}
