// Stand-in for the PlayStation Mobile SDK's Sce.PlayStation.Core.Services (the in-app purchase store), written for
// this project. It is a billing service, so it answers unpaid: it lists the products of /Application/app.xml,
// gives their names but no price, has no valid tickets, and a purchase ends without one. Each call is finished when
// it returns. The store's side (what was fetched and sold) is shared by every dialog, as a server's would be. Only a
// test's own call to SetTestMode can make it grant tickets or be unreachable.
using System.Collections.Generic;
using System.Xml.Linq;

namespace Sce.PlayStation.Core.Services
{
	public enum CommonDialogState
	{
		None,
		Running,
		Finished,
	}

	public enum CommonDialogResult
	{
		Ok,
		Canceled,
		Error,
	}

	/// <summary>0 means none.</summary>
	public enum InAppPurchaseCommand
	{
		None = 0,
		Purchase,
		Consume,
	}

	public enum InAppPurchaseTicketType
	{
		Nonconsumable,
		Consumable,
	}

	public class InAppPurchaseProduct
	{
		internal string storeName;

		public string Label { get; internal set; }
		public string Name { get; internal set; }
		public string Price { get; internal set; }
		public InAppPurchaseTicketType TicketType { get; internal set; }
		public bool IsTicketValid { get { return InAppPurchaseDialog.Tickets(Label) > 0; } }
		public int ConsumableTicketCount
		{
			get { return TicketType == InAppPurchaseTicketType.Consumable ? InAppPurchaseDialog.Tickets(Label) : 0; }
		}
	}

	public class InAppPurchaseProductCollection
	{
		internal readonly List<InAppPurchaseProduct> list = new List<InAppPurchaseProduct>();

		public int Count { get { return list.Count; } }

		public InAppPurchaseProduct this[int index] { get { return list[index]; } }

		public InAppPurchaseProduct this[string label]
		{
			get { return list.Find(p => p.Label == label) ?? throw new KeyNotFoundException(label); }
		}
	}

	public class InAppPurchaseDialog
	{
		private static bool grants;
		private static bool reachable = true;
		private static bool productInfoComplete;
		private static bool ticketInfoComplete;
		private static readonly Dictionary<string, int> tickets = new Dictionary<string, int>();

		/// <summary>
		/// For tests only: a store as on a new start (nothing fetched, nothing sold) that grants every purchase or
		/// not, and can be reached or not.
		/// </summary>
		public static void SetTestMode(bool grantsTickets, bool isReachable)
		{
			grants = grantsTickets;
			reachable = isReachable;
			productInfoComplete = ticketInfoComplete = false;
			tickets.Clear();
		}

		internal static int Tickets(string label)
		{
			int count;
			return tickets.TryGetValue(label, out count) ? count : 0;
		}

		public InAppPurchaseProductCollection ProductList { get; private set; }
		public CommonDialogState State { get; private set; }
		public CommonDialogResult Result { get; private set; }
		public bool IsProductInfoComplete { get { return productInfoComplete; } }
		public bool IsTicketInfoComplete { get { return ticketInfoComplete; } }

		public InAppPurchaseDialog()
		{
			ProductList = new InAppPurchaseProductCollection();
			foreach (XElement p in XDocument.Load("/Application/app.xml").Descendants("product"))
				ProductList.list.Add(new InAppPurchaseProduct() {
					Label = (string)p.Attribute("label"),
					TicketType = (string)p.Attribute("type") == "consumable" ? InAppPurchaseTicketType.Consumable : InAppPurchaseTicketType.Nonconsumable,
					storeName = (string)p.Element("name") ?? "",
					Name = "",
					Price = "",
				});
		}

		/// <summary>Fills the names of the given products, or of all when labels is null.</summary>
		public void GetProductInfo(string[] labels)
		{
			if (reachable) {
				foreach (InAppPurchaseProduct p in ProductList.list)
					if (labels == null || System.Array.IndexOf(labels, p.Label) >= 0)
						p.Name = p.storeName;
				productInfoComplete = true;
			}
			Finish(reachable ? CommonDialogResult.Ok : CommonDialogResult.Error);
		}

		public void GetTicketInfo()
		{
			if (reachable)
				ticketInfoComplete = true;
			Finish(reachable ? CommonDialogResult.Ok : CommonDialogResult.Error);
		}

		public void Purchase(string label)
		{
			InAppPurchaseProduct p = ProductList[label];
			bool ok = reachable && grants;
			if (ok)
				tickets[label] = p.TicketType == InAppPurchaseTicketType.Consumable ? Tickets(label) + 1 : 1;
			Finish(ok ? CommonDialogResult.Ok : reachable ? CommonDialogResult.Canceled : CommonDialogResult.Error);
		}

		public void Consume(string label)
		{
			InAppPurchaseProduct p = ProductList[label];
			bool ok = reachable && p.ConsumableTicketCount > 0;
			if (ok)
				tickets[label]--;
			Finish(ok ? CommonDialogResult.Ok : CommonDialogResult.Error);
		}

		private void Finish(CommonDialogResult result)
		{
			Result = result;
			State = CommonDialogState.Finished;
		}
	}
}
