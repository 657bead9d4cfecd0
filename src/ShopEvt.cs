/*
 * Runs an in-app store for ball types. It asks a purchase dialog for product and ticket data,
 * saves which products are owned in a comma-separated file, and turns each owned product into ball
 * settings and an entry in the main screen's popup list. Each call to UpdateDialog waits while the
 * dialog is busy, then steps a small state machine from Start, through fetching product and ticket
 * info and one sync, to Ready. The purchase and consume handlers snapshot the selected product's
 * ticket state, start the dialog action and switch to Action. When the action finishes, the ticket
 * counts before and after are compared to decide whether the purchase or consume callback fires.
 * show must run before the item callbacks, because it sizes the selection array.
 */
namespace RALRALOR
{
	using System;
	using System.Collections.Generic;
	using Sce.PlayStation.Core;
	using Sce.PlayStation.Core.Environment;
	using Sce.PlayStation.Core.Graphics;
	using Sce.PlayStation.Core.Input;
	using Sce.PlayStation.Core.Services;
	using Sce.PlayStation.HighLevel.GameEngine2D;
	using Sce.PlayStation.HighLevel.GameEngine2D.Base;
	using Sce.PlayStation.HighLevel.UI;

	public static class ShopEvt
	{
		/// <summary>
		/// Stop ends processing, Start fetches info and syncs, Ready idles, and Action waits for a
		/// purchase or consume to finish.
		/// </summary>
		private enum DialogSequence
		{
			Stop,
			Start,
			Ready,
			Action,
		}

		/// <summary>
		/// Per-ball settings; ticket records whether the product was owned when the entry was
		/// built.
		/// </summary>
		public struct MyProduct
		{
			public string id;
			public float mass;
			public float bounce;
			public bool ticket;
			public int min;
			public int max;
			public float scale;
		}

		public static Shop store =
			new Shop(new Shop.PurchaseHandler(OnPurchased), new Shop.ConsumeHandler(OnConsumed));
		public static InAppPurchaseDialog dialog = new InAppPurchaseDialog();
		private static bool dialogIsBusy = false;
		/// <summary>
		/// One flag per product-list index, set by the row checkboxes; InitializeDialog reallocates
		/// it, so it is null before show runs.
		/// </summary>
		private static bool[] itemIsSelected;
		private static DialogSequence dialogSequence;
		/// <summary>
		/// Ownership file of label,bool pairs joined by commas, e.g. FLUMMI,True,TOTENK,False.
		/// </summary>
		public static string path = "/Documents/sh.txt";
		/// <summary>
		/// Set once syncro has saved live ticket data; after that the Start state goes straight to
		/// checking action results.
		/// </summary>
		public static bool sync = false;
		/// <summary>
		/// Snapshot taken by CheckActionStart before a purchase or consume and compared with the
		/// product's state once the dialog returns.
		/// </summary>
		private static InAppPurchaseCommand actionCommand;
		private static string actionLabel;
		private static bool actionTicketIsOK;
		private static int actionTicketCount;
		private static string[] ball_names = { "Bouncing Ball", "skull", "neon", "water", "golf", "tennis", "football", "Default" };
		public static Dictionary<string, MyProduct> products = new Dictionary<string, MyProduct>();

		/// <summary>
		/// Maps a product label to ball settings. The id comes from ball_names at call time, so
		/// names follow the last check_lang call, and unknown labels get the default ball.
		/// </summary>
		private static MyProduct get_for(String label, bool ticket)
		{
			MyProduct _new;
			switch (label)
			{
				case "FLUMMI":
					_new = new MyProduct() { id = ball_names[0], mass = .6f, bounce = 1.1f, ticket = ticket, min = 21, max = 24, scale = .7f };
					break;
				case "TOTENK":
					_new = new MyProduct() { id = ball_names[1], mass = 1.3f, bounce = .98f, ticket = ticket, min = 27, max = 30, scale = 1f };
					break;
				case "NEONBA":
					_new = new MyProduct() { id = ball_names[2], mass = .9f, bounce = 1f, ticket = ticket, min = 33, max = 36, scale = .9f };
					break;
				case "WASSER":
					_new = new MyProduct() { id = ball_names[3], mass = .3f, bounce = .97f, ticket = ticket, min = 24, max = 27, scale = 1.1f };
					break;
				case "GOLFBA":
					_new = new MyProduct() { id = ball_names[4], mass = .9f, bounce = .99f, ticket = ticket, min = 30, max = 33, scale = .5f };
					break;
				case "TENNIS":
					_new = new MyProduct() { id = ball_names[5], mass = .7f, bounce = 1.02f, ticket = ticket, min = 36, max = 39, scale = .7f };
					break;
				case "FOOTBA":
					_new = new MyProduct() { id = ball_names[6], mass = 1f, bounce = 1.01f, ticket = ticket, min = 39, max = 42, scale = 1f };
					break;
				default:
					_new = new MyProduct() { id = ball_names[7], mass = 1f, bounce = 1f, ticket = ticket, min = 18, max = 21, scale = 1f };
					break;
			}

			return _new;
		}

		/// <summary>
		/// Only products built after this call pick up the new names.
		/// </summary>
		public static void check_lang()
		{
			switch (UIStringTable.UILanguage)
			{
				case UILanguage.German:
					ball_names = new string[] { "Flummi", "Totenkopf", "Neon", "Wasser", "Golf", "Tennis", "Fußball", "Default" };
					break;
				case UILanguage.French:
					ball_names = new string[] { "Bouncing Ball", "crâne", "néon", "eau", "golf", "tennis", "football", "par défaut" };
					break;
				default:
					ball_names = new string[] { "Bouncing Ball", "skull", "neon", "water", "golf", "tennis", "football", "Default" };
					break;
			}
		}

		/// <summary>
		/// Rebuilds the popup list and products from the dialog's live ticket data and writes the
		/// ownership file, keeping BusyV true meanwhile. Trimmed labels are the dictionary keys,
		/// and only products with a valid ticket get a popup entry.
		/// </summary>
		public static void syncro()
		{
			store.BusyV = true;
			prepare_list();
			prepare_products();
			string save = "";
			string sLabel;
			for (int i = 0; i < dialog.ProductList.Count; i++)
			{
				sLabel = dialog.ProductList[i].Label.Trim();
				save += sLabel + "," + dialog.ProductList[i].IsTicketValid + ",";
				products.Add(sLabel, get_for(sLabel, dialog.ProductList[i].IsTicketValid));
				if (dialog.ProductList[i].IsTicketValid)
					AppMain.sc.PopupList_1.ListItems.Insert(AppMain.sc.PopupList_1.ListItems.Count, products[sLabel].id);
			}
			// The Substring drops the trailing comma, e.g. "A,True,B,False," becomes
			// "A,True,B,False".
			IOB.writeFile(path, save.Substring(0, save.Length - 1));
			store.BusyV = false;
			sync = true;
		}

		// comparing input and output and select event
		private static void CheckActionResult()
		{
			InAppPurchaseCommand cmd = actionCommand;
			// Clearing the command before use makes a second call return at once until
			// CheckActionStart sets a new one.
			actionCommand = 0;
			if (cmd == 0) // none
				return;

			InAppPurchaseProduct prod = dialog.ProductList[actionLabel];
			bool consumable = prod.TicketType == InAppPurchaseTicketType.Consumable;
			// A count is 0 without a valid ticket, 1 for a valid nonconsumable, and otherwise the
			// consumable count. Purchase expects a rise and consume a fall: consuming with 3
			// before and 2 after gives diff 1.
			int before = (!actionTicketIsOK ? 0 : !consumable ? 1 : actionTicketCount);
			int after = (!prod.IsTicketValid ? 0 : !consumable ? 1 : prod.ConsumableTicketCount);
			bool purchase = (cmd == InAppPurchaseCommand.Purchase);
			int diff = (!purchase ? before - after : after - before);
			if (diff > 0)
			{
				// A callback fires only when the change went the expected way and that handler is
				// set.
				if (purchase && store.Purchased != null) store.Purchased(prod);
				if (!purchase && store.Consumed != null) store.Consumed(prod, diff);
			}
		}

		public static void OnUpdateItem(ListPanelItem item)
		{
			MyStoreItem myitem = item as MyStoreItem;
			// The row shows the product at the same index in the dialog's list.
			InAppPurchaseProduct prod = dialog.ProductList[item.Index];
			myitem.ItemCheck = itemIsSelected[item.Index];
			myitem.ItemName = prod.Name;
			myitem.ItemPrice = (prod.Price == "" ? "---" : prod.Price);
			myitem.ItemImage = prod.Label;

			if (prod.TicketType == InAppPurchaseTicketType.Nonconsumable)
			{
				// Ticket columns show --- until ticket info is complete.
				myitem.ItemTicket = (!dialog.IsTicketInfoComplete ? "---" : (prod.IsTicketValid ? "1" : "0"));
			}
			else
			{ // consumable
				myitem.ItemTicket = (!dialog.IsTicketInfoComplete ? "---" : prod.ConsumableTicketCount.ToString());
			}
		}

		///////////////////////////////////////

		public static void read_store()
		{
			// Without a file, a blank one is written first, so every known label starts as not
			// owned.
			if (!System.IO.File.Exists(path))
				write_store_blank();
			prepare_list();
			prepare_products();
			string save = IOB.readFile(path, null);
			if (save != null)
			{
				string[] parts = save.Split(',');
				int i = 0;
				bool owned = false;
				try
				{
					// Reads label,bool pairs, and an odd trailing element is ignored. A parse
					// failure or a repeated label throws, and read_err resets the store.
					while (i < parts.Length - 1)
					{
						owned = System.Convert.ToBoolean(parts[i + 1]);
						products.Add(parts[i], get_for(parts[i], owned));
						if (owned)
							AppMain.sc.PopupList_1.ListItems.Insert(AppMain.sc.PopupList_1.ListItems.Count, products[parts[i]].id);
						i += 2;
					}
				}
				catch (System.Exception)
				{
					read_err();
				}

				// products holds DEFAULT plus one entry per pair, so a count that differs from the
				// dialog's product count resets the store.
				if (products.Count - 1 != dialog.ProductList.Count)
					read_err();

			}
		}

		/////////////////////////////////////// callbacks
		public static void UpdateDialog()
		{
			bool IsBusyChanged = false; // true -> false
			// While an operation runs, the method returns at once. When it ends, an Ok result
			// refreshes the rows, and IsBusyChanged marks that this call saw the end.
			if (dialogIsBusy)
			{
				if (dialog.State == CommonDialogState.Running)
					return;

				// Other dialog states check their results immediately.
				if (dialog.Result == CommonDialogResult.Ok)
				{
					store.SetItemCount(dialog.ProductList.Count);
					store.UpdateItems();
				}
				dialogIsBusy = false;
				IsBusyChanged = true;
			}
			switch (dialogSequence)
			{

				case DialogSequence.Stop:
					break;

				case DialogSequence.Start: // start request
					// Only a failed operation that has just ended aborts; the message's close
					// handler leaves the store scene.
					if (IsBusyChanged && dialog.Result != CommonDialogResult.Ok)
					{ // error checking
						new MyStoreMessage("Sorry. We cannot access the store now.", OnClose);
						dialogSequence = DialogSequence.Stop;
						break;
					}

					// Each call starts at most one request, and the call after it finishes moves
					// on: product info first, then tickets, then one syncro, then the result
					// check.
					if (!dialog.IsProductInfoComplete)
					{
						dialog.GetProductInfo(null); // get pInfo to progress method
						dialogIsBusy = true;
					}
					else if (!dialog.IsTicketInfoComplete)
					{
						dialog.GetTicketInfo(); // get tInfo to progress method
						dialogIsBusy = true;
					}
					else if (!sync)
					{
						if (dialog.IsTicketInfoComplete && dialog.IsProductInfoComplete)
							syncro();
					}
					else
					{
						CheckActionResult();
						dialogSequence = DialogSequence.Ready;
					}
					break;

				case DialogSequence.Ready: // maybe ready to do something
					break;

				case DialogSequence.Action: // purchase | consume
					// If ticket info is no longer complete, Start fetches it again before results
					// are checked.
					if (IsBusyChanged)
					{
						if (dialog.IsTicketInfoComplete)
						{
							CheckActionResult();
							dialogSequence = DialogSequence.Ready;
						}
						else
						{
							dialogSequence = DialogSequence.Start;
						}
					}
					break;

			}
		}

		////
		public static MyProduct get_by_id(String id)
		{
			foreach (KeyValuePair<String, MyProduct> entry in products)
			{
				if (entry.Value.id == id)
					return entry.Value;
			}

			// Falls back to the DEFAULT entry when no product has that id.
			return products["DEFAULT"];
		}
		////
		private static void read_err()
		{
			// Resets the file to all products not owned, and the list and products to the default
			// only.
			write_store_blank();
			prepare_list();
			prepare_products();
		}

		public static void InitializeDialog()
		{
			dialogIsBusy = false;
			dialogSequence = DialogSequence.Start;

			// The selection array and the store rows are sized to the product list as it is at
			// this moment.
			int count = dialog.ProductList.Count;
			itemIsSelected = new bool[count];

			store.SetItemCount(count);
			store.UpdateItems();
		}

		/////////////////////////
		private static void CheckActionStart(InAppPurchaseCommand command)
		{
			// Throws unless exactly one item is checked, leaving the previous snapshot in place;
			// otherwise it records state before the dialog changes it.
			InAppPurchaseProduct prod = dialog.ProductList[GetSelectedItem()];
			actionCommand = command;
			actionLabel = prod.Label;
			actionTicketIsOK = prod.IsTicketValid;
			actionTicketCount = prod.ConsumableTicketCount;
		}

		public static string[] GetSelectedItems()
		{
			List<string> labels = new List<string>();
			for (int i = 0; i < itemIsSelected.Length; ++i)
			{
				if (itemIsSelected[i]) labels.Add(dialog.ProductList[i].Label);
			}

			// Returns null rather than an empty array when nothing is checked.
			return (labels.Count == 0 ? null : labels.ToArray());
		}

		public static string GetSelectedItem()
		{
			string[] labels = GetSelectedItems();
			if (labels == null || labels.Length != 1)
			{
				throw new ArgumentOutOfRangeException("", "Please select 1 item.\n");
			}

			return labels[0];
		}

		///////////////////////////////////////

		private static void prepare_list()
		{
			AppMain.sc.PopupList_1.ListItems.Clear();
			AppMain.sc.PopupList_1.ListItems.Insert(0, "Default");
		}

		private static void prepare_products()
		{
			products.Clear();
			// DEFAULT is present after every preparation, which get_by_id relies on as its
			// fallback.
			products.Add("DEFAULT", new MyProduct() { id = "Default", mass = 1f, bounce = 1f, ticket = true, min = 18, max = 21, scale = 1f });
		}

		public static void write_store_blank()
		{
			string save = "";
			for (int i = 0; i < dialog.ProductList.Count; i++)
				save += (dialog.ProductList[i].Label.Trim() + ",false,");
			IOB.writeFile(path, save.Substring(0, save.Length - 1));
		}

		public static void OnPurchased(InAppPurchaseProduct product)
		{
			// Resyncs so the bought ball is saved and listed before the message shows.
			syncro();
			new MyStoreMessage("You purchased \"" + product.Name + "\"", null);
		}

		public static void OnConsumed(InAppPurchaseProduct product, int count)
		{
			new MyStoreMessage("You consumed \"" + product.Name + "\"", null);
		}

		public static void OnGetProductInfo(object sender, TouchEventArgs e)
		{
			// Busy is set only if the request starts without throwing; on failure the exception is
			// shown as a message.
			try
			{
				dialog.GetProductInfo(GetSelectedItems());
				dialogIsBusy = true;
			}
			catch (Exception ex)
			{
				new MyStoreMessage(ex, null);
			}
		}

		public static void OnGetTicketInfo(object sender, TouchEventArgs e)
		{
			try
			{
				dialog.GetTicketInfo();
				dialogIsBusy = true;
			}
			catch (Exception ex)
			{
				new MyStoreMessage(ex, null);
			}
		}

		public static void OnPurchase(object sender, EventArgs e)
		{
			try
			{
				// The snapshot is taken before the purchase starts; if either call throws, the
				// sequence and busy flag stay unchanged.
				CheckActionStart(InAppPurchaseCommand.Purchase);
				dialog.Purchase(GetSelectedItem());
				dialogSequence = DialogSequence.Action;
				dialogIsBusy = true;
			}
			catch (Exception ex)
			{
				new MyStoreMessage(ex, null);
			}
		}

		public static void OnConsume(object sender, EventArgs e)
		{
			try
			{
				// Same order as OnPurchase, with the snapshot taken before the consume starts.
				CheckActionStart(InAppPurchaseCommand.Consume);
				dialog.Consume(GetSelectedItem());
				dialogSequence = DialogSequence.Action;
				dialogIsBusy = true;
			}
			catch (Exception ex)
			{
				new MyStoreMessage(ex, null);
			}
		}

		public static ListPanelItem OnCreateItem()
		{
			return new MyStoreItem(OnCheckItem);
		}

		public static void OnCheckItem(object sender, TouchEventArgs e)
		{
			CheckBox checkBox = sender as CheckBox;
			MyStoreItem item = checkBox.Parent as MyStoreItem;
			// The row's Index links the checkbox to its slot in the selection array.
			itemIsSelected[item.Index] = checkBox.Checked;
		}

		public static void show()
		{
			UISystem.PushScene(store);
			// Runs after the scene push; it resets the sequence to Start and sizes the selection
			// array.
			InitializeDialog();            // called once initialized
		}

		public static void OnClose(Object sender, EventArgs e)
		{
			AppMain.lastTime = System.DateTime.UtcNow.Ticks;
			Sce.PlayStation.HighLevel.UI.UISystem.PopScene();
			AppMain.akt_ui = 0;
		}
	}
}
