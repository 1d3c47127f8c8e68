/*
 * Loads a tab-separated store table into a fixed 20-slot array of exchangeData rows and answers
 * lookups by item ID or by position within one exchange type. PlayerProgress.GetAorB picks which
 * table is loaded. setupExchange must run before any getter: numItems stays 0 until then, and
 * every scan stops at numItems. Per-type getters count only rows of the requested type, so pack
 * number n is the n-th row of that type in file order, starting at 0. Awake stores the instance
 * behind the static comp accessor, and some getters call through it.
 */
using UnityEngine;
using Supersonic;

public class Exchange : MonoBehaviour {

	/// <summary>
	/// One table row. Columns 2 to 8 of a line fill these fields in declaration order, and column 0
	/// is never read.
	/// </summary>
	public struct exchangeData 
	{
		public exchangeType type;
		public int pricetier;
		public string currency;
		public string itemID;
		public int baseamount;
		public int extrafree;
		public string name; //different because CN_Exchange*.tsv has *1 & *2
		public string name2;
	}

	/// <summary>
	/// setupExchange writes row k into slot k, so the table can hold at most 20 data lines.
	/// </summary>
	exchangeData[] exchangedata = new exchangeData[20];
    private TextAsset WBWS_Exchange;
    /// <summary>
    /// No_Type marks cleared slots and rows whose type column matches none of the three names.
    /// </summary>
    public enum exchangeType : int{ No_Type, Buy_Stars, Buy_Coins, Buy_Special }
    /// <summary>
    /// Number of rows stored by the last setupExchange, including No_Type rows; it bounds every
    /// lookup loop.
    /// </summary>
    private int numItems = 0;
    private int numStarItems = 0;
    private int numCoinItems = 0;
    private int numSpecialItems = 0;

	void Awake() {
		// Set in Awake so that other components can use Exchange.comp from their own Start.
		m_component = this;
	}
	
	void Start () 
	{

	}	

	void Update () 
	{
	
	}

    public void setupExchange()
    {
        //reset type flags
        for (int i = 0; i < 20; i++)
            exchangedata[i].type = exchangeType.No_Type;

        string textName = "CN_Exchange";
        // A value of 1 selects the "_B" table, and any other value keeps the base table.
        if (PlayerProgress.GetAorB() == 1)
            textName = "CN_Exchange_B";

        string s = Data.instance.GetText(textName);


        TextUtils.LineFilter filter = new TextUtils.LineFilter();
        filter.m_StartsWith.m_Require = new string[] { "#" };  //comment symbol
        string[] lines = TextUtils.Lines(s, filter);


        numStarItems = 0;
        int exchnum = 0;
        foreach (string line in lines)
        {

            // Empty cells are dropped, so a blank cell shifts later columns left. Each line needs
            // at least 9 non-empty cells, or the column reads below throw.
            string[] columns = line.Split(new char[] { '\t' }, System.StringSplitOptions.RemoveEmptyEntries);

            exchangeType type = exchangeType.No_Type;
            // An unrecognised type still stores the row and counts it in numItems. Such a row is
            // reachable by ID or by GetItemID, but not by any per-type lookup.
            switch (columns[1])
            {
                case "Buy_Stars":
                    type = exchangeType.Buy_Stars;
                    numStarItems++;
                    break;
                case "Buy_Coins":
                    type = exchangeType.Buy_Coins;
                    numCoinItems++;
                    break;

                case "Buy_Special":
                    type = exchangeType.Buy_Special;
                    numSpecialItems++;
                    break;

                default:
                    break;
            }

            exchangedata[exchnum].type = type;
            // When parsing fails, TryParse leaves the field at 0.
            int.TryParse(columns[2], out exchangedata[exchnum].pricetier);
            exchangedata[exchnum].currency = columns[3];
            exchangedata[exchnum].itemID = columns[4];
            int.TryParse(columns[5], out exchangedata[exchnum].baseamount);
            int.TryParse(columns[6], out exchangedata[exchnum].extrafree);
            exchangedata[exchnum].name = columns[7];
            exchangedata[exchnum].name2 = columns[8];

            exchnum++;
        }

        numItems = exchnum;
    }

	/// <summary>
	/// The first row with a matching ID wins. name1or2 of 0 gives name and any other value gives
	/// name2. An unknown ID returns an empty string.
	/// </summary>
	public string getNameStringFromProductID(string ID, int name1or2)
	{
		for (int i = 0; i < numItems; i++)
		{
			if(exchangedata[i].itemID == ID)
			{
				if(name1or2 == 0)
					return exchangedata[i].name;
				else
					return exchangedata[i].name2;
			}			
		} 
		
		return string.Empty;
	}

	/// <summary>
	/// Returns false only for the ID of a Buy_Special row. Star packs, coin packs and unknown IDs
	/// all give true.
	/// </summary>
	public bool getConsumableFromProductID(string ID)
	{
		for (int i = 0; i < numItems; i++)
		{					
			if(exchangedata[i].itemID == ID && exchangedata[i].type == exchangeType.Buy_Special)
			{
				return false;
			}			
		} 
		
		return true;
	}

	/// <summary>
	/// num counts only Buy_Special rows. With rows [Stars, Special A, Coins, Special B], num 1
	/// gives Special B. If name1or2 is neither 0 nor 1, the match falls through and the method
	/// returns an empty string.
	/// </summary>
	public string GetItemNameForSpecialNumber(int num, int name1or2)
	{
		int count = 0;
		for (int i = 0; i < numItems; i++)
		{
			if(exchangedata[i].type == exchangeType.Buy_Special)
			{
				if(count == num)
				{
					if(name1or2 == 0)
						return exchangedata[i].name;
					else if(name1or2 == 1)
						return exchangedata[i].name2;
				}
				count++;
			}		
		}    
		return string.Empty;
	}

	public string GetItemNameForStarsNumber(int num, int name1or2)
	{
		int count = 0;
		for (int i = 0; i < numItems; i++)
		{
			if(exchangedata[i].type == exchangeType.Buy_Stars)
			{
				if(count == num)
				{
					if(name1or2 == 0)
						return exchangedata[i].name;
					else if(name1or2 == 1)
						return exchangedata[i].name2;
				}
				count++;
			}		
		}    
		return string.Empty;
	}

	public string GetItemNameForCoinsNumber(int num, int name1or2)
	{
		int count = 0;
		for (int i = 0; i < numItems; i++)
		{
			if(exchangedata[i].type == exchangeType.Buy_Coins)
			{
				if(count == num)
				{
					if(name1or2 == 0)
						return exchangedata[i].name;
					else if(name1or2 == 1)
						return exchangedata[i].name2;
				}
				count++;
			}		
		}    
		return string.Empty;
	}

	public int HowManyStarItems()
	{
        return numStarItems;
	}

	public int HowManyCoinItems()
	{
        return numCoinItems;
	}
	
	/// <summary>
	/// A num past the last star pack returns 0, which looks the same as a row whose amount failed
	/// to parse.
	/// </summary>
	public int GetBaseAmountForStarsPackNumber(int num)
	{
		int count = 0;
		for (int i = 0; i < numItems; i++)
		{
			if(exchangedata[i].type == exchangeType.Buy_Stars)
			{
				if(count == num)
				{
					return exchangedata[i].baseamount;
				}
				count++;
			}		
		}    
		return 0;
	}
	
	public int GetBaseAmountForCoinsPackNumber(int num)
	{
		int count = 0;
		for (int i = 0; i < numItems; i++)
		{
			if(exchangedata[i].type == exchangeType.Buy_Coins)
			{
				if(count == num)
				{
					return exchangedata[i].baseamount;
				}
				count++;
			}		
		}    
		return 0;
	}

	public int GetExtraFreeForStarsPackNumber(int num)
	{
		int count = 0;
		for (int i = 0; i < numItems; i++)
		{
			if(exchangedata[i].type == exchangeType.Buy_Stars)
			{
				if(count == num)
				{
					return exchangedata[i].extrafree;
				}
				count++;
			}		
		}    
		return 0;
	}
	
	public int GetExtraFreeForCoinsPackNumber(int num)
	{
		int count = 0;
		for (int i = 0; i < numItems; i++)
		{
			if(exchangedata[i].type == exchangeType.Buy_Coins)
			{
				if(count == num)
				{
					return exchangedata[i].extrafree;
				}
				count++;
			}		
		}    
		return 0;
	}
	
	/// <summary>
	/// Total pack size is base plus extra, read through the registered instance; for example base
	/// 100 plus extra 20 gives 120.
	/// </summary>
	public int GetStarsForItemNumber(int num)
	{
		return comp.GetBaseAmountForStarsPackNumber(num) + comp.GetExtraFreeForStarsPackNumber(num);
	}
	
	public int GetCoinsForItemNumber(int num)
	{
		return comp.GetBaseAmountForCoinsPackNumber(num) + comp.GetExtraFreeForCoinsPackNumber(num);
	}

	public int CalculateSaleExtraCoins(int packNum)
	{
		int saleBonus = PlayerProgress.GetCoinsBonusPercentage();
		int coinsInPack = GetCoinsForItemNumber(packNum);

		// Integer arithmetic multiplies before dividing, so the result truncates. For example, 125
		// coins at 15 percent gives 1875/100 = 18.
		coinsInPack = coinsInPack * saleBonus/100;

		return coinsInPack;
	}

	public int CalculateSaleExtraStars(int packNum)
	{
		int saleBonus = PlayerProgress.GetStarsBonusPercentage();
		int starsInPack = GetStarsForItemNumber(packNum);
		starsInPack = starsInPack * saleBonus/100;
		
		return starsInPack;
	}

	public int HowManyItems()
	{
		return numItems;
	}

	/// <summary>
	/// Indexes the array directly. num must be below 20, and slots at or past numItems hold
	/// leftover or default data.
	/// </summary>
	public string GetItemID(int num)
	{
		return exchangedata[num].itemID;
	}

	public string GetItemIDForStarsPackNumber(int num)
	{
		int count = 0;
		for (int i = 0; i < numItems; i++)
		{
			if(exchangedata[i].type == exchangeType.Buy_Stars)
			{
				if(count == num)
				{
					return exchangedata[i].itemID;
				}
				count++;
			}		
		}    
		return string.Empty;
	}
	
	public string GetItemIDForCoinsPackNumber(int num)
	{
		int count = 0;
		for (int i = 0; i < numItems; i++)
		{
			if(exchangedata[i].type == exchangeType.Buy_Coins)
			{
				if(count == num)
				{
					return exchangedata[i].itemID;
				}
				count++;
			}		
		}    
		return string.Empty;
	}
	
	public int HowManySpecialItems()
	{
        return numSpecialItems;
	}
	
	public string GetItemIDForSpecialNumber(int num)
	{
		int count = 0;
		for (int i = 0; i < numItems; i++)
		{
			if(exchangedata[i].type == exchangeType.Buy_Special)
			{
				if(count == num)
				{
					return exchangedata[i].itemID;
				}
				count++;
			}		
		}    
		return string.Empty;
	}

	public int GetPriceTierForCoinsPackNumber(int num)
	{
		int count = 0;
		for (int i = 0; i < numItems; i++)
		{
			if(exchangedata[i].type == exchangeType.Buy_Coins)
			{
				if(count == num)
				{
					return exchangedata[i].pricetier;
				}
				count++;
			}		
		}    
		return 0;
	}
	
	public int GetPriceTierForStarsPackNumber(int num)
	{
		int count = 0;
		for (int i = 0; i < numItems; i++)
		{
			if(exchangedata[i].type == exchangeType.Buy_Stars)
			{
				if(count == num)
				{
					return exchangedata[i].pricetier;
				}
				count++;
			}		
		}    
		return 0;
	}

	public int GetBaseAmountForSpecialNumber(int num)
	{
		int count = 0;
		for (int i = 0; i < numItems; i++)
		{
			if(exchangedata[i].type == exchangeType.Buy_Special)
			{
				if(count == num)
				{
					return exchangedata[i].baseamount;
				}
				count++;
			}		
		}    
		return 0;
	}

	/// <summary>
	/// Walks Main.comp.allProducts for the first HowManyItems() entries, so that list needs at
	/// least numItems elements. A match at index 0 and no match both return 0.
	/// </summary>
	public int getProductNumInList(string ID)
	{
		for (int i = 0; i < HowManyItems(); i++) 
		{
			if(ID == Main.comp.allProducts[i].id)
			{
				return i;
			}
		}   

		return 0;
	}


	//Access
	static Exchange m_component = null;
	public static Exchange comp
	{
		get
		{
			return m_component;
		}
	}

}
