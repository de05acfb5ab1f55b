/*
 * Keeps a fixed catalogue of eight card sets, each split into three pieces with a localized name
 * and a sprite, and counts how many of each piece the player holds in PlayerPrefs. The catalogue
 * array is 0-based, but saved progress uses 1-based keys "card_{set}_{piece}", so GetCard(2, 3)
 * reads the third piece of items[1]. SetCard raises a piece's count by one, and the found-count,
 * set-complete and all-complete checks all read those same keys.
 */
using UnityEngine;

public class CardsList{

	public static bool NewCard = false;

	public class CardsItem
	{
		public int id = -1;
		public string card_name;
		public string card1_name;
		public string card2_name;
		public string card3_name;
		public string card_adv;

		public Sprite card1, card2, card3;

		public CardsItem(int id, string card1, string card2, string card3, string card_name, string card1_name, string card2_name, string card3_name, string card_adv)
		{
			this.id = id;
			this.card_name = card_name;
			this.card1_name = card1_name;
			this.card2_name = card2_name;
			this.card3_name = card3_name;
			this.card_adv = card_adv;

			// Sprites are loaded by name from Resources under UI/Cards/, and a name with no
			// matching asset leaves that sprite null.
			this.card1 = Resources.Load<Sprite>("UI/Cards/" + card1);
			this.card2 = Resources.Load<Sprite>("UI/Cards/" + card2);
			this.card3 = Resources.Load<Sprite>("UI/Cards/" + card3);
		}
	}

	/// <summary>
	/// This array is built once, when CardsList is first used, so its localized strings and sprites
	/// stay fixed from then on; each entry's position in the array equals its id.
	/// </summary>
	public static CardsItem[] items = new CardsItem[]
	{
		new CardsItem(0, "flying_train_card_01_01", "flying_train_card_01_02", "flying_train_card_01_03", Localizator.s("card_1_name"),  Localizator.s("card_1_1"),  Localizator.s("card_1_2"),  Localizator.s("card_1_3"), Localizator.s("card_1_adv")),
		new CardsItem(1, "flying_train_card_02_01", "flying_train_card_02_02", "flying_train_card_02_03", Localizator.s("card_2_name"),  Localizator.s("card_2_1"),  Localizator.s("card_2_2"),  Localizator.s("card_2_3"), Localizator.s("card_2_adv")),
		new CardsItem(2, "flying_train_card_03_01", "flying_train_card_03_02", "flying_train_card_03_03", Localizator.s("card_3_name"),  Localizator.s("card_3_1"),  Localizator.s("card_3_2"),  Localizator.s("card_3_3"), Localizator.s("card_3_adv")),
		new CardsItem(3, "flying_train_card_04_01", "flying_train_card_04_02", "flying_train_card_04_03", Localizator.s("card_4_name"),  Localizator.s("card_4_1"),  Localizator.s("card_4_2"),  Localizator.s("card_4_3"), Localizator.s("card_4_adv")),
		new CardsItem(4, "flying_train_card_05_01", "flying_train_card_05_02", "flying_train_card_05_03", Localizator.s("card_5_name"),  Localizator.s("card_5_1"),  Localizator.s("card_5_2"),  Localizator.s("card_5_3"), Localizator.s("card_5_adv")),
		new CardsItem(5, "flying_train_card_06_01", "flying_train_card_06_02", "flying_train_card_06_03", Localizator.s("card_6_name"),  Localizator.s("card_6_1"),  Localizator.s("card_6_2"),  Localizator.s("card_6_3"), Localizator.s("card_6_adv")),
		new CardsItem(6, "flying_train_card_07_01", "flying_train_card_07_02", "flying_train_card_07_03", Localizator.s("card_7_name"),  Localizator.s("card_7_1"),  Localizator.s("card_7_2"),  Localizator.s("card_7_3"), Localizator.s("card_7_adv")),
		new CardsItem(7, "flying_train_card_08_01", "flying_train_card_08_02", "flying_train_card_08_03", Localizator.s("card_8_name"),  Localizator.s("card_8_1"),  Localizator.s("card_8_2"),  Localizator.s("card_8_3"), Localizator.s("card_8_adv")),
	};

	public static string GetCardName(int i) { return items[i].card_name; }
	public static string GetCardAdv(int i) { return items[i].card_adv; }
	public static string GetCardOneName(int i) { return items[i].card1_name; }
	public static string GetCardTwoName(int i) { return items[i].card2_name; }
	public static string GetCardThreeName(int i) { return items[i].card3_name; }
	public static Sprite GetCardOneSprite(int i) { return items[i].card1; }
	public static Sprite GetCardTwoSprite(int i) { return items[i].card2; }
	public static Sprite GetCardThreeSprite(int i) { return items[i].card3; }
	public static int GetId(int i) { return items[i].id; }
	public static int GetCount() { return items.Length; }
	/// <summary>
	/// This is the number of pieces per set, matching card1 to card3, and the counting loops use it
	/// as their bound.
	/// </summary>
	public static int GetCountCard() { return 3; }

	/// <summary>
	/// Counts pieces owned at least once across all sets, shifting both loop indices to the 1-based
	/// save keys; extra copies add nothing, so the result runs from 0 to 24.
	/// </summary>
	public static int GetFoundCards()
	{
		int c = 0;

		for(int i = 0; i < GetCount(); i++)
		{
			for(int j = 0; j < GetCountCard(); j++)
			{
				if(GetCard(i + 1, j + 1) > 0)
					c++;
			}
		}

		return c;
	}

	/// <summary>
	/// Here i is a 0-based set index but j is a 1-based piece number, and any j outside 1 to 3
	/// returns null.
	/// </summary>
	public static string GetCardName(int i, int j)
	{
		switch (j) {
		case 1:
			return items [i].card1_name;
		case 2:
			return items [i].card2_name;
		case 3:
			return items [i].card3_name;
		default:
			return null;
		}
	}

	public static Sprite GetCardSprite(int i, int j)
	{
		switch (j) {
		case 1:
			return items [i].card1;
		case 2:
			return items [i].card2;
		case 3:
			return items [i].card3;
		default:
			return null;
		}
	}

	/// <summary>
	/// Both arguments are 1-based, and a key that was never written reads as 0 through
	/// PlayerInfo.Get, which means the piece is not found.
	/// </summary>
	public static int GetCard(int cardKey, int cardKeyInner)
	{
		string key = "card_" + cardKey.ToString () + "_" + cardKeyInner.ToString ();

		return (int)PlayerInfo.Get (key);
	}

	/// <summary>
	/// Adds one to the stored count instead of setting a flag, so a second drop of the same piece
	/// raises the count to 2.
	/// </summary>
	public static void SetCard(int cardKey, int cardKeyInner)
	{
		string key = "card_" + cardKey.ToString () + "_" + cardKeyInner.ToString ();

		PlayerPrefs.SetFloat (key, PlayerInfo.Get (key) + 1);
	}

	public static int GetDuplicateCard()
	{
		string key = "card_duplicate";

		return (int)PlayerInfo.Get (key);
	}

	/// <summary>
	/// Adds val, one by default, to a single shared counter that is kept separate from the
	/// per-piece counts.
	/// </summary>
	public static void SetDuplicateCard(int val = 1)
	{
		string key = "card_duplicate";

		PlayerPrefs.SetFloat (key, PlayerInfo.Get (key) + val);
	}

	/// <summary>
	/// True only when every piece of the 1-based set cardKey has a count above zero; for example,
	/// IsCardOpened(1) checks card_1_1 to card_1_3.
	/// </summary>
	public static bool IsCardOpened(int cardKey)
	{
		int c = 0;

		for (int i = 0; i < GetCountCard (); i++)
		{
			string key = "card_" + cardKey.ToString () + "_" + (i + 1);

			if ((int)PlayerInfo.Get (key) > 0)
				c++;
		}
		return c >= GetCountCard ();
	}

	/// <summary>
	/// Checks sets 1 to 8 through IsCardOpened and returns true only when every one of them is
	/// complete.
	/// </summary>
	public static bool IsAllCardOpened()
	{
		int c = 0;
		
		for (int i = 0; i < GetCount (); i++)
			if (IsCardOpened (i + 1))
				c++;
		
		return c >= GetCount();
	}
}
