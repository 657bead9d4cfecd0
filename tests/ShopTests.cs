/*
 * Drives the shop screen through the Game harness: Square opens it, and rows, the purchase button
 * and the OK button are tapped at fixed screen points. The checks read the dumped widget tree and
 * the owned-balls file. InAppPurchaseDialog.SetTestMode sets how the store answers in these tests:
 * the default from Start sells nothing, (true, true) grants a purchase, and (false, false) leaves
 * the store unreachable. The owned-balls file is kept in its full seven-ball form, and a broken
 * one is replaced by one with none owned.
 */
using System.IO;
using System.Text.RegularExpressions;
using Sce.PlayStation.Core.Services;
using Xunit;

namespace RALRALOR.Tests
{
	public class ShopTests : Game
	{
		private const string NoneOwned = "FLUMMI,False,TOTENK,False,NEONBA,False,WASSER,False,GOLFBA,False,TENNIS,False,FOOTBA,False";
		private const string Purchase = "tap 726 484";
		private const string Ok = "tap 294 252";

		/// <summary>
		/// Row 0 is tapped at y 161 and each later row 60 pixels lower, so Row(2) taps at 60, 281.
		/// </summary>
		private static string Row(int i)
		{
			return "tap 60 " + (161 + 60 * i);
		}

		/// <summary>
		/// Three frames after Square let the shop load the products and sync the owned balls before
		/// any check.
		/// </summary>
		private void OpenShop()
		{
			Frame("Square");
			Frames(3);
		}

		[Fact]
		public void Square_opens_the_shop_which_loads_the_products_and_syncs_the_owned_balls_and_Triangle_closes_it()
		{
			Start(FlummiOwned);
			OpenShop();
			string screen = Dump();
			Assert.StartsWith("screen: Shop\n", screen);
			Assert.Contains("Label Label_1: horror shop\n", screen);
			Assert.Contains("MyStoreItem\nCheckBox CheckBox_1: unchecked\nLabel Label_3: Bouncing Ball\nLabel Label_4: ---\nLabel Label_5: 0\nImageBox ImageBox_1: /Application/assets/textures/shop/FLUMMI.png\n", screen);
			Assert.Contains("Label Label_3: Football\nLabel Label_4: ---\nLabel Label_5: 0\nImageBox ImageBox_1: /Application/assets/textures/shop/FOOTBA.png\n", screen);
			Assert.Equal(7, Regex.Matches(screen, "MyStoreItem\n").Count);
			Assert.Contains("Button Button_3: purchase\n", screen);
			Assert.DoesNotContain("BusyIndicator", screen);
			// The saved Bouncing Ball is not kept: syncing with the unpaid store rewrites the file
			// with none owned.
			Assert.Equal(NoneOwned, File.ReadAllText(Owned));

			Frame("Triangle");
			Frame("Cross");
			screen = Dump();
			Assert.StartsWith("screen: StartUp\n", screen);
			Assert.Contains("CheckBox CheckBox_1: checked\n", screen);
			Frames(30);
			Frame("Cross");
			Frame("tap 560 360");
			screen = Dump();
			Assert.Contains("CheckBox CheckBox_1: unchecked\n", screen);
			Assert.Contains("PopupList PopupList_1: Default\n", screen);
		}

		[Fact]
		public void The_unpaid_store_sells_nothing_and_none_or_two_checked_asks_for_one_item()
		{
			Start();
			OpenShop();
			Frame(Purchase);
			// With no row checked, the message holds the exception's name ahead of the request to
			// pick one item.
			Assert.Contains("MyStoreMessage\nLabel Label_1: System.ArgumentOutOfRangeException\\n\\nPlease select 1 item.\\n\nButton Button_1: okay\n", Dump());
			Frame(Ok);
			Assert.DoesNotContain("MyStoreMessage", Dump());

			Frame(Row(0));
			Frame(Row(1));
			Frame(Purchase);
			Assert.Contains("Please select 1 item.", Dump());
			Frame(Ok);

			// Tapping row 1 again unchecks it and leaves one row checked. The purchase then opens
			// no message and leaves nothing owned.
			Frame(Row(1));
			Frame(Purchase);
			Frames(2);
			string screen = Dump();
			Assert.DoesNotContain("MyStoreMessage", screen);
			Assert.Contains("CheckBox CheckBox_1: checked\nLabel Label_3: Bouncing Ball\nLabel Label_4: ---\nLabel Label_5: 0\n", screen);
			Assert.Equal(NoneOwned, File.ReadAllText(Owned));
		}

		[Fact]
		public void A_store_that_grants_sells_the_ball_into_the_list_and_the_save()
		{
			Start();
			// The store is set to grant purchases after Start, which would otherwise put it back
			// to the unpaid mode.
			InAppPurchaseDialog.SetTestMode(true, true);
			OpenShop();
			Frame(Row(0));
			Frame(Purchase);
			Assert.Contains("Label Label_1: You purchased \"Bouncing Ball\"\n", Dump());
			Assert.Equal(FlummiOwned, File.ReadAllText(Owned));
			Frame(Ok);
			Frame("Triangle");
			Frames(30);
			Frame("tap 560 360");
			Assert.Contains("PopupList PopupList_1: Bouncing Ball\nLabel Label_4: 0.6M / 1.1E\n", Dump());
		}

		[Fact]
		public void An_unreachable_store_says_so_and_its_OK_returns_to_the_start_screen()
		{
			Start();
			InAppPurchaseDialog.SetTestMode(false, false);
			OpenShop();
			Assert.Contains("Label Label_1: Sorry. We cannot access the store now.\n", Dump());
			Frame(Ok);
			string screen = Dump();
			Assert.StartsWith("screen: StartUp\n", screen);
			Assert.DoesNotContain("MyStoreMessage", screen);
		}

		[Fact]
		public void Store_calls_without_a_button_run_against_the_store()
		{
			Start();
			OpenShop();
			// The store callbacks are called with null sender and arguments. OnConsume then acts
			// on the checked rows just as the purchase button would.
			ShopEvt.OnGetProductInfo(null, null);
			ShopEvt.OnGetTicketInfo(null, null);
			Frames(2);
			ShopEvt.OnConsume(null, null);
			Assert.Contains("Please select 1 item.", Dump());
			Frame(Ok);
			// Row 2 is the Neon Ball, the one item checked when OnConsume runs for the second
			// time.
			Frame(Row(2));
			Frame();
			ShopEvt.OnConsume(null, null);
			Frames(2);
			string screen = Dump();
			Assert.StartsWith("screen: Shop\n", screen);
			Assert.DoesNotContain("MyStoreMessage", screen);
			Assert.Contains("Label Label_3: Neon Ball\n", screen);
		}

		[Fact]
		public void A_broken_save_of_owned_balls_is_written_anew_with_none_owned()
		{
			// A file naming only one ball counts as broken. It is rewritten with all seven balls
			// unowned, compared here without regard to letter case.
			Start("FLUMMI,True");
			Assert.Equal(NoneOwned.ToLower(), File.ReadAllText(Owned).ToLower());
			Frame("tap 560 360");
			Assert.Contains("PopupList PopupList_1: Default\n", Dump());
		}
	}
}
