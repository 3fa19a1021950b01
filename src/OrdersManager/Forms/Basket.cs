/*
 * Shows one shared basket of items in a grid, with one editable quantity column per store taken
 * from the connection's name list, and keeps that list and the grid in step. The constructor
 * builds the columns once: the designer's id, code and name columns come first, then a read-only
 * total column at index 3, one column per store, and a trailing read-only column.
 * UpdateBasketTable rebuilds every row from the list, and cell edits write quantities back into
 * the items. After each change to the list, Warehouse.Instance.FilterDGV is called. Menu commands
 * export or import the basket, or turn it into order lines for one store's database.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using App.Localization;
using AppStartup;

namespace OrdersManager.Forms
{
	public partial class Basket : Form
	{
		/// <summary>
		/// Static, so it outlives any one Basket form; loadAsCSV_Click replaces the whole list
		/// object, so a reference kept to the old list goes stale.
		/// </summary>
		public static List<BasketItem> basketItems = new List<BasketItem>();

		public Basket()
		{
			InitializeComponent();
			Tools.ControlHelpers.FixDesign(this);

			// Moves the loading picture to the top-left corner, away from its designer position,
			// so it covers the form while shown.
			picLoader.Location = new Point(0, 0);
			// SetupDGV must run before rows are added, because each row carries a cell for every
			// store column it creates.
			SetupDGV(basketDGV);
			UpdateBasketTable(basketDGV);
		}

		/// <summary>
		/// Clears all rows, then drops every item whose quantities are all zero before rebuilding;
		/// an item with an empty quantity dictionary is dropped too, since All is true on an empty
		/// set. For example, {A:0, B:2} stays and {A:0} goes.
		/// </summary>
		private void UpdateBasketTable(DataGridView dgv)
		{
			dgv.RowCount = 0;
			basketItems.RemoveAll(b => b.Quantities.All(k => k.Value == 0));
			foreach (var item in basketItems)
			{
				AddBasketItemToDGV(dgv, item);
			}
		}

		/// <summary>
		/// Cell order must match the column order: id, code and name at 0 to 2, the total at 3,
		/// then one cell per store in list order. The click and edit handlers read the id from cell
		/// 0 and write the total to cell 3. Quantities {A:2, B:3} give a total of 5.
		/// </summary>
		private static void AddBasketItemToDGV(DataGridView dgv, BasketItem bi)
		{
			DataGridViewRow dgvr = new DataGridViewRow();
			dgvr.Height = dgv.RowTemplate.Height;
			int index = dgvr.Cells.Add(new DataGridViewTextBoxCell());
			dgvr.Cells[index].Value = bi.ID;
			index = dgvr.Cells.Add(new DataGridViewTextBoxCell());
			dgvr.Cells[index].Value = bi.Bloz07;
			index = dgvr.Cells.Add(new DataGridViewTextBoxCell());
			dgvr.Cells[index].Value = bi.Name;
			index = dgvr.Cells.Add(new DataGridViewTextBoxCell());
			dgvr.Cells[index].Value = bi.Quantities.Sum(k => k.Value);
			foreach (var name in DatabaseConnection.DatabaseConnectionInfo.Names)
			{
				index = dgvr.Cells.Add(new DataGridViewTextBoxCell());
				// A store with no entry gets an empty cell instead of a zero.
				// The quantity is held as text, so the grid hands typed text to CellValueChanged
				// unconverted (Mono would otherwise parse it into the current value's type).
				if (bi.Quantities.ContainsKey(name))
				{
					dgvr.Cells[index].Value = bi.Quantities[name].ToString();
				}

				dgvr.Cells[index].ToolTipText = name;
			}

			dgv.Rows.Add(dgvr);
		}

		/// <summary>
		/// Counts columns up to and including the total column, so a total at index 3 gives
		/// startIndex 4. It then renames the following columns to the current store names in order.
		/// A name past the last column throws, and the empty catch skips it. If no total column is
		/// found, startIndex equals the column count and every rename is skipped.
		/// </summary>
		public void ChangeColumnNames()
		{
			int startIndex = 0;
			foreach (DataGridViewColumn column in basketDGV.Columns)
			{
				startIndex++;
				if (column.Name == StringTable.StringAt33())
				{
					break;
				}
			}

			for (int i = 0; i < DatabaseConnection.DatabaseConnectionInfo.Names.Count; i++)
			{
				try
				{
					var shopName = DatabaseConnection.DatabaseConnectionInfo.Names[i];
					basketDGV.Columns[i + startIndex].Name = shopName;
					basketDGV.Columns[i + startIndex].HeaderText = shopName;
					basketDGV.Columns[i + startIndex].ToolTipText = shopName;

				}
				catch (Exception)
				{
				}

			}

			UpdateBasketTable(basketDGV);
		}

		private void SetupDGV(DataGridView dgv)
		{
			// Programmatic sort mode below means clicking a header never reorders rows, so row
			// order stays the list order.
			Tools.ControlHelpers.SetDGVDisplay(dgv, Tools.AppSettings.WarehouseFontSize);
			dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;

			DataGridViewColumn column = new DataGridViewColumn(new DataGridViewTextBoxCell());
			column.Name = StringTable.StringAt33();
			column.HeaderText = StringTable.StringAt60();
			var minimumColumnWidth = Tools.AppSettings.MaxColumnWidth;
			column.MinimumWidth = minimumColumnWidth;
			column.Resizable = DataGridViewTriState.False;
			column.SortMode = DataGridViewColumnSortMode.Programmatic;
			column.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCellsExceptHeader;
			column.ReadOnly = true;
			dgv.Columns.Add(column);

			// Store columns are the only editable ones added here; their Name is the store name,
			// which the edit handler uses as the quantity key.
			foreach (var name in DatabaseConnection.DatabaseConnectionInfo.Names)
			{
				column = new DataGridViewColumn(new DataGridViewTextBoxCell());
				column.Name = name;
				column.HeaderText = name;
				column.ToolTipText = name;
				column.MinimumWidth = minimumColumnWidth;
				column.Resizable = DataGridViewTriState.False;
				column.SortMode = DataGridViewColumnSortMode.Programmatic;
				column.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCellsExceptHeader;
				dgv.Columns.Add(column);
			}

			column = new DataGridViewColumn(new DataGridViewTextBoxCell());
			column.Name = StringTable.StringAt61();
			column.HeaderText = StringTable.StringAt37();
			// Fill lets this last column take up whatever width the other columns leave.
			column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			column.ReadOnly = true;
			dgv.Columns.Add(column);
		}

		/// <summary>
		/// Lets other code rebuild the grid after changing basketItems directly.
		/// </summary>
		public void ApplyChanges()
		{
			UpdateBasketTable(basketDGV);
		}

		private void removeFromBasket_Click(object sender, EventArgs e)
		{
			if (basketDGV.SelectedCells.Count == 0)
			{
				return;
			}

			// Several selected cells can share one row. Once that row is removed, its DataGridView
			// is null, so later cells from the same row are skipped. The id is still read from the
			// detached row's cell 0.
			foreach (DataGridViewCell cell in basketDGV.SelectedCells)
			{
				var row = cell.OwningRow;
				if (row.DataGridView == null)
				{
					continue;
				}

				basketDGV.Rows.Remove(row);
				basketItems.RemoveAll(b => b.ID == Guid.Parse(row.Cells[0].Value.ToString()));
			}

			Warehouse.Instance.FilterDGV();
		}

		/// <summary>
		/// Reacts only to store columns, index above 3, with a non-null value. Writing the total
		/// into column 3 raises this event again, but that call stops at the index check.
		/// </summary>
		private void BasketDGV_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			int startIndex = 3;
			if (e.RowIndex < 0 || e.ColumnIndex <= startIndex || basketDGV[e.ColumnIndex, e.RowIndex].Value == null)
			{
				return;
			}

			var ID = basketDGV[0, e.RowIndex].Value.ToString();
			
			var headerName = basketDGV.Columns[e.ColumnIndex].Name;
			decimal quantity;
			//poprawianie dozwolonej wartosci
			if (!decimal.TryParse(basketDGV[e.ColumnIndex, e.RowIndex].Value.ToString(), out quantity))
			{
				MessageBox.Show(StringTable.StringAt62());
				// A shop the item has no quantity for gets its empty cell back.
				basketDGV[e.ColumnIndex, e.RowIndex].Value = basketItems.First(b => b.ID == Guid.Parse(ID)).Quantities.TryGetValue(headerName, out var previous) ? previous.ToString() : null;
				return;
			}

			BasketItem basketItem = basketItems.First(b => b.ID == Guid.Parse(ID));
			// Any parsed value is stored, zero or negative included. An item whose quantities all
			// become zero is removed at the next rebuild. Example: A=2, then 3 typed for B, gives
			// a total of 5.
			basketItem.Quantities[headerName] = quantity;

			var newSum = basketItem.Quantities.Sum(q => q.Value);

			basketDGV[startIndex, e.RowIndex].Value = newSum;
			Warehouse.Instance.FilterDGV();
		}

		private void Basket_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Cancelling and hiding keeps this instance, its grid and its column setup alive for
			// the next time it is shown.
			e.Cancel = true;
			Hide();
		}

		private async void saveAsXLSX_Click(object sender, EventArgs e)
		{
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.Filter = StringTable.GetText418();
			saveFileDialog.FileName = string.Format(StringTable.GetText419(), DateTime.Now);
			if (saveFileDialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}

			// The loader stays visible while the save is awaited. An exception is shown as a
			// message, and the loader is hidden in either case.
			picLoader.Visible = true;
			try
			{
				await BasketItem.SaveAsXLSX(saveFileDialog.FileName, basketItems);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
			picLoader.Visible = false;
		}

		private void clearBasket_Click(object sender, EventArgs e)
		{
			// Asks for confirmation first. Only items that have a row in the grid are removed from
			// the list.
			if (MessageBox.Show(StringTable.StringAt63(), StringTable.StringAt64(), MessageBoxButtons.YesNo) != DialogResult.Yes)
			{
				return;
			}

			if (basketDGV.RowCount == 0)
			{
				return;
			}

			foreach (DataGridViewRow row in basketDGV.Rows)
			{
				basketItems.RemoveAll(b => b.ID == Guid.Parse(row.Cells[0].Value.ToString()));
			}

			basketDGV.RowCount = 0;
			Warehouse.Instance.FilterDGV();
		}

		private void saveAsCSV_Click(object sender, EventArgs e)
		{
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.Filter = StringTable.StringAt65();
			saveFileDialog.FileName = string.Format(StringTable.StringAt66(), DateTime.Now);
			saveFileDialog.Title = StringTable.StringAt67();
			if (saveFileDialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}

			picLoader.Visible = true;
			// The save runs synchronously on the UI thread before the confirmation message.
			BasketItem.SaveAsCSV(saveFileDialog.FileName, basketItems);
			picLoader.Visible = false;

			MessageBox.Show(StringTable.StringAt68());
		}

		private void loadAsCSV_Click(object sender, EventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.Filter = StringTable.StringAt65();
			openFileDialog.Title = StringTable.StringAt69();
			if (openFileDialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}

			// Replaces the basket instead of merging into it; the rebuild that follows also drops
			// items loaded with all-zero quantities.
			basketItems = BasketItem.ReadFromCSV(openFileDialog.FileName);
			UpdateBasketTable(basketDGV);
			Warehouse.Instance.FilterDGV();
			MessageBox.Show(StringTable.StringAt70());
		}

		/// <summary>
		/// Checks the send right, then asks for a store, an active order and a user name in that
		/// order. It builds one line per item with a positive quantity for that store, then
		/// prepares and creates the lines. The finally block disposes the dialogs and hides the
		/// loader on every exit, early returns included. The summary appears only when at least one
		/// line was created, which happens only after supplierName is set.
		/// </summary>
		private async void sendOrder_Click(object sender, EventArgs e)
		{
			if (OrdersManager.UserManagement.UserInfo.CurrentUser.UserRights.Contains(OrdersManager.UserManagement.UserRights.SEND_ORDER_TO_KAMSOFT) == false)
			{
				MessageBox.Show(Resources.NoSendOrderRightText());
				return;
			}

			picLoader.Visible = true;

			int linesCreatedCount = 0;
			string supplierName = StringTable.StringAt37();
			OrdersManager.Forms.HelperForms.DDLChooser chooser = null;
			OrdersManager.Forms.HelperForms.TextAsker asker = null;
			
			try
			{
				// Okno wyboru bazy:
				chooser = new OrdersManager.Forms.HelperForms.DDLChooser(StringTable.GetText420(), DatabaseConnection.DatabaseConnectionInfo.Names);
				if (chooser.ShowDialog() != DialogResult.OK)
				{ 
					return;
				}
				string selectedBase = chooser.SelectedItem;

				// Okno wyboru dostawcy:
				var orders = await Main.OrderDB.GetActiveOrdersWith(selectedBase);
				// With no active orders a message is shown, but the flow still goes on to an empty
				// chooser.
				if (orders.Any() == false)
				{
					MessageBox.Show(StringTable.GetText421());
				}

				chooser.Dispose();
				chooser = new OrdersManager.Forms.HelperForms.DDLChooser(StringTable.GetText422(), orders.Select(x => x.Symbol + StringTable.GetText417() + x.Supplier).ToList());
				if (chooser.ShowDialog() != DialogResult.OK)
				{
					return;
				}

				// The order symbol is the trimmed text before the first ':'; First throws if no
				// order has that symbol.
				supplierName = chooser.SelectedItem.Split(':').First().Trim();
				int supplierID = orders.First(x => x.Symbol == supplierName).Id;
				chooser.Dispose();

				// Okno wyboru użytkownika & pobranie numerycznego ID:
				asker = new OrdersManager.Forms.HelperForms.TextAsker(StringTable.GetText423() + selectedBase);
				int userID = -1;
				// Repeats until the database returns an id other than -1, or the user cancels.
				while (userID == -1)
				{
					if (asker.ShowDialog() != DialogResult.OK)
					{
						return;
					}
					string userName = asker.UserInput;

					userID = await Main.OrderDB.GetKamsoftUserIDWith(userName, selectedBase);
					if (userID == -1)
					{
						MessageBox.Show(StringTable.GetText424() + selectedBase + StringTable.GetText425());
					}
				}

				// Tworzenie pozycji zamówień:
				List<OrdersManager.DatabaseConnection.OrderLine> lines = new List<OrdersManager.DatabaseConnection.OrderLine>();
				foreach (var basketItem in Basket.basketItems)
				{
					// Skips items with no quantity, or a quantity of zero or less, for the chosen
					// store.
					if (basketItem.Quantities.ContainsKey(selectedBase) == false || basketItem.Quantities[selectedBase] <= 0)
					{
						continue;
					}

					OrdersManager.DatabaseConnection.OrderLine line = new OrdersManager.DatabaseConnection.OrderLine();
					line.Bloz07 = basketItem.Bloz07;
					line.IDPers = userID;
					// When the item has no id for this store, IDTowr keeps its default value.
					if (basketItem.TworIDInShops.ContainsKey(selectedBase))
					{
						line.IDTowr = basketItem.TworIDInShops[selectedBase];
					}

					line.IDZMNG = supplierID;
					line.ILZAM = basketItem.Quantities[selectedBase];
					lines.Add(line);
				}

				// Tworzenie pozycji zamówień (tymczasowych?):
				await Main.OrderDB.PrepareOrderLines(lines, selectedBase);
				linesCreatedCount = await Main.OrderDB.CreateOrderLinesWith(lines, selectedBase);
			}
			finally
			{
				chooser?.Dispose();
				asker?.Dispose();
				picLoader.Visible = false;

				if (linesCreatedCount > 0)
				{
					MessageBox.Show(string.Format(StringTable.GetText426(), supplierName, linesCreatedCount));
				}
			}
		}
	}
}
