/*
 * Holds the display data for one store product. ExperienceValue reads the experience amount from
 * an ID by keeping only its digits: "2000xp" gives 2000, and an ID with no digits gives 0.
 */
using System.Text.RegularExpressions;

public class InGameProduct
{
	public InGameProduct ()
	{
	}
	
	public InGameProduct (string productName, string productDesc, string productCost, string productID)
	{
		Name = productName;
		Desc = productDesc;
		Cost = productCost;
		ID = productID;
	}

	public string Name { get; set; }

	public string Desc { get; set; }

	public string Cost { get; set; }

	public string ID { get; set; }
	
	public static int ExperienceValue (string id)
	{
		string numbStr = string.Join (null, Regex.Split (id, @"[^\d]"));
		if (numbStr.Length > 0)
		{
			return int.Parse (numbStr);
		}
		else
		{
			return 0;
		}
	}
}
