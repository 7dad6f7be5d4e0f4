/*
 * Declares the whole store catalog as static objects: one virtual currency, three currency packs
 * bought with real money through the market, and 43 lifetime goods bought with that currency.
 * Packs and goods refer to the currency only through the string "currency_greenbacks", which has
 * to match the currency's item id. The IStoreAssets methods at the end hand these objects to the
 * store library as arrays. StoreItemGrid later reads them back through StoreInfo and builds one
 * StoreItem row for each. An object declared here but left out of those arrays is not handed to
 * the store by this class.
 */
using Soomla.Store;

public class Products : IStoreAssets {

    /** Static Final Members **/

    // Greenback Currency definition
    public static VirtualCurrency GREENBACK_CURRENCY = new VirtualCurrency(
        "Greenbacks",										// name
        "The currency of the realm in Cubicle Run",			// description
        "currency_greenbacks"		                        // item id
    );
    /// <summary>
    /// First of three packs that sell greenbacks for real money. PurchaseWithMarket takes the
    /// market product id and a price. StoreItem shows this price after "Buy " only when the market
    /// reports no formatted price of its own. In the same way, it falls back to this name and empty
    /// description when the market title or description is empty. The fifth argument ties the 500
    /// granted units to GREENBACK_CURRENCY through its item id.
    /// </summary>
    public static VirtualCurrencyPack GREENBACK_500_PACK = new VirtualCurrencyPack(
        "500 Greenbacks",									// name
        string.Empty,				                        // description
        "greenbacks_500_id",                          	    // item id
        500,							                    // number of greenbacks in pack
        "currency_greenbacks",					            // the currency associated with this pack
        new PurchaseWithMarket("greenback_500_pack", 0.99)
    );
    /// <summary>
    /// Larger packs give more per unit of price. 500 / 0.99 is about 505 greenbacks per unit, 1200
    /// / 1.99 is about 603, and the 2000 pack below gives 2000 / 2.99, about 669.
    /// </summary>
    public static VirtualCurrencyPack GREENBACK_1200_PACK = new VirtualCurrencyPack(
        "1200 Greenbacks",									// name
        string.Empty,				                        // description
        "greenbacks_1200_id",                          	    // item id 
        1200,							                    // number of greenbacks in pack
        "currency_greenbacks",					            // the currency associated with this pack
        new PurchaseWithMarket("greenback_1200_pack", 1.99)
    );
    /// <summary>
    /// Largest pack. Its 2000 greenbacks pay for four Doctor's Notes at 500 each, or twenty
    /// cosmetic unlocks at 100 each.
    /// </summary>
    public static VirtualCurrencyPack GREENBACK_2000_PACK = new VirtualCurrencyPack(
        "2000 Greenbacks",									// name
        string.Empty,				                        // description
        "greenbacks_2000_id",                          	    // item id
        2000,							                    // number of greenbacks in pack
        "currency_greenbacks",					            // the currency associated with this pack
        new PurchaseWithMarket("greenback_2000_pack", 2.99)
    );

    // In Game Objects
    public static LifetimeVG DOCTORS_NOTE_VG = new LifetimeVG(
        "Doctor's Note",	// name
        "Get out of work free! One extra life per run.",                            // description
        "doctors_note_id",                                      					// item id
        new PurchaseWithVirtualItem("currency_greenbacks", 500)
    );

    /// <summary>
    /// Like every good in this class, this LifetimeVG is priced in greenbacks through
    /// PurchaseWithVirtualItem. StoreItem.AddItem casts PurchaseType to PurchaseWithVirtualItem and
    /// shows its Amount, here 400, so a good given any other purchase type would throw at that
    /// cast.
    /// </summary>
    public static LifetimeVG DOUBLE_AMMO_LTVG = new LifetimeVG(
        "Double Ammo",	                                                            // name
        "Get twice as much ammo with every item you find!",                         // description
        "double_ammo_id",                                      					    // item id
        new PurchaseWithVirtualItem("currency_greenbacks", 400)
    );

    /// <summary>
    /// The cheapest of the six gameplay goods at 200. The six together cost 500 + 400 + 200 + 250 +
    /// 300 + 250 = 1900 greenbacks.
    /// </summary>
    public static LifetimeVG UNLOCK_RUBBERBAND_LTVG = new LifetimeVG(
        "Rubber Band",	                                                            // name
        "Get rubber bands that you can use to smack unsuspecting co-workers!",      // description
        "unlock_rubberband_id",                                                     // item id
        new PurchaseWithVirtualItem("currency_greenbacks", 200)
    );

    /// <summary>
    /// Coffee and Power Cord share the price of 250 but have distinct item ids.
    /// </summary>
    public static LifetimeVG UNLOCK_COFFEE_LTVG = new LifetimeVG(
        "Coffee",	                                                                // name
        "Get some coffee to power up and bulldoze any co-worker in your path!",     // description
        "unlock_coffee_id",                                                         // item id
        new PurchaseWithVirtualItem("currency_greenbacks", 250)
    );

    /// <summary>
    /// The currency id string is repeated as a literal in every purchase here rather than read from
    /// GREENBACK_CURRENCY. Renaming the currency's item id therefore means editing each of these
    /// literals as well.
    /// </summary>
    public static LifetimeVG UNLOCK_CAKE_LTVG = new LifetimeVG(
        "Cake",                                                                     // name
        "Get cake that you can use to get co-workers off your back!",               // description
        "unlock_cake_id",                                                           // item id
        new PurchaseWithVirtualItem("currency_greenbacks", 300)
    );

    /// <summary>
    /// Last of the gameplay goods. The cosmetic unlocks after it share one description and a flat
    /// price of 100.
    /// </summary>
    public static LifetimeVG UNLOCK_CORD_LTVG = new LifetimeVG(
        "Power Cord",                                                               // name
        "Get a power cord to whip away your worries... and your boss!",             // description
        "unlock_cord_id",                                                           // item id
        new PurchaseWithVirtualItem("currency_greenbacks", 250)
    );


    // Character Unlockables
    public static LifetimeVG female_bottom_pants_white_LTVG = new LifetimeVG(
        "Yoga Pants",
        "Buy this item to unlock this option on the Character screen!",
        "female_bottom_pants_white",
        new PurchaseWithVirtualItem("currency_greenbacks", 100)
    );

    /// <summary>
    /// Each cosmetic unlock uses an item id that mostly mirrors its field name without the _LTVG
    /// suffix: female, male or shared, then slot, style and colour. Exceptions are noted where they
    /// occur.
    /// </summary>
    public static LifetimeVG female_dress_long_white_LTVG = new LifetimeVG(
        "Long Dress",
        "Buy this item to unlock this option on the Character screen!",
        "female_dress_long_white",
        new PurchaseWithVirtualItem("currency_greenbacks", 100)
    );


    /// <summary>
    /// There are 37 cosmetic unlocks at 100 each, so unlocking every option costs 3700 greenbacks.
    /// The gameplay goods add another 1900, for 5600 in total.
    /// </summary>
    public static LifetimeVG female_dress_princess_white_LTVG = new LifetimeVG(
        "Princess Dress",
        "Buy this item to unlock this option on the Character screen!",
        "female_dress_princess_white",
        new PurchaseWithVirtualItem("currency_greenbacks", 100)
    );

    public static LifetimeVG female_dress_sundress_white_LTVG = new LifetimeVG(
        "Fancy Dress",
        "Buy this item to unlock this option on the Character screen!",
        "female_dress_sundress_white",
        new PurchaseWithVirtualItem("currency_greenbacks", 100)
    );

    /// <summary>
    /// The display name "Boots" appears again on male_feet_boots_black_LTVG. The two share their
    /// name, description and price and differ only by item id.
    /// </summary>
    public static LifetimeVG female_feet_boots_white_LTVG = new LifetimeVG(
        "Boots",
        "Buy this item to unlock this option on the Character screen!",
        "female_feet_boots_white",
        new PurchaseWithVirtualItem("currency_greenbacks", 100)
    );

    /// <summary>
    /// Feet slot: boots, shoes and slippers are three separate goods, each bought on its own.
    /// </summary>
    public static LifetimeVG female_feet_shoes_white_LTVG = new LifetimeVG(
        "Shoes",
        "Buy this item to unlock this option on the Character screen!",
        "female_feet_shoes_white",
        new PurchaseWithVirtualItem("currency_greenbacks", 100)
    );

    public static LifetimeVG female_feet_slippers_white_LTVG = new LifetimeVG(
        "Slippers",
        "Buy this item to unlock this option on the Character screen!",
        "female_feet_slippers_white",
        new PurchaseWithVirtualItem("currency_greenbacks", 100)
    );

    /// <summary>
    /// Hair slot, first of six female hair styles, each a separate 100-greenback unlock.
    /// </summary>
    public static LifetimeVG female_hair_long_white_LTVG = new LifetimeVG(
        "Long Hair",
        "Buy this item to unlock this option on the Character screen!",
        "female_hair_long_white",
        new PurchaseWithVirtualItem("currency_greenbacks", 100)
    );

    public static LifetimeVG female_hair_page_white_LTVG = new LifetimeVG(
        "Page Hair",
        "Buy this item to unlock this option on the Character screen!",
        "female_hair_page_white",
        new PurchaseWithVirtualItem("currency_greenbacks", 100)
    );


    public static LifetimeVG female_hair_pixie_white_LTVG = new LifetimeVG(
        "Pixie Hair",
        "Buy this item to unlock this option on the Character screen!",
        "female_hair_pixie_white",
        new PurchaseWithVirtualItem("currency_greenbacks", 100)
    );


    /// <summary>
    /// The display name here is "Shoulder", while the other hair goods end their names in "Hair".
    /// </summary>
    public static LifetimeVG female_hair_shoulder_white_LTVG = new LifetimeVG(
        "Shoulder",
        "Buy this item to unlock this option on the Character screen!",
        "female_hair_shoulder_white",
        new PurchaseWithVirtualItem("currency_greenbacks", 100)
    );


    public static LifetimeVG female_hair_spiked_white_LTVG = new LifetimeVG(
        "Spiked Hair",
        "Buy this item to unlock this option on the Character screen!",
        "female_hair_spiked_white",
        new PurchaseWithVirtualItem("currency_greenbacks", 100)
    );


    public static LifetimeVG female_hair_straight_white_LTVG = new LifetimeVG(
        "Straight Hair",
        "Buy this item to unlock this option on the Character screen!",
        "female_hair_straight_white",
        new PurchaseWithVirtualItem("currency_greenbacks", 100)
    );

    /// <summary>
    /// Neck slot: the necklace and the scarf are separate goods.
    /// </summary>
    public static LifetimeVG female_neck_necklace_white_LTVG = new LifetimeVG(
        "Necklace",
        "Buy this item to unlock this option on the Character screen!",
        "female_neck_necklace_white",
        new PurchaseWithVirtualItem("currency_greenbacks", 100)
    );

    public static LifetimeVG female_neck_scarf_white_LTVG = new LifetimeVG(
        "Scarf",
        "Buy this item to unlock this option on the Character screen!",
        "female_neck_scarf_white",
        new PurchaseWithVirtualItem("currency_greenbacks", 100)
    );

    public static LifetimeVG female_top_sleeveless_white_LTVG = new LifetimeVG(
        "Sleeveless",
        "Buy this item to unlock this option on the Character screen!",
        "female_top_sleeveless_white",
        new PurchaseWithVirtualItem("currency_greenbacks", 100)
    );

    /// <summary>
    /// Last female unlock. The male unlocks follow with the same price and description.
    /// </summary>
    public static LifetimeVG female_top_tank_white_LTVG = new LifetimeVG(
        "Tank",
        "Buy this item to unlock this option on the Character screen!",
        "female_top_tank_white",
        new PurchaseWithVirtualItem("currency_greenbacks", 100)
    );


    /// <summary>
    /// One of two goods whose id ends in black rather than white; the other is the biker top
    /// further down.
    /// </summary>
    public static LifetimeVG male_bottom_biker_black_LTVG = new LifetimeVG(
        "Biker",
        "Buy this item to unlock this option on the Character screen!",
        "male_bottom_biker_black",
        new PurchaseWithVirtualItem("currency_greenbacks", 100)
    );

    public static LifetimeVG male_bottom_pants_white_LTVG = new LifetimeVG(
        "Pants",
        "Buy this item to unlock this option on the Character screen!",
        "male_bottom_pants_white",
        new PurchaseWithVirtualItem("currency_greenbacks", 100)
    );

    public static LifetimeVG male_bottom_slacks_white_LTVG = new LifetimeVG(
        "Slacks",
        "Buy this item to unlock this option on the Character screen!",
        "male_bottom_slacks_white",
        new PurchaseWithVirtualItem("currency_greenbacks", 100)
    );

    /// <summary>
    /// Same display name, "Boots", as the female boots, but a different item id ending in black.
    /// </summary>
    public static LifetimeVG male_feet_boots_black_LTVG = new LifetimeVG(
        "Boots",
        "Buy this item to unlock this option on the Character screen!",
        "male_feet_boots_black",
        new PurchaseWithVirtualItem("currency_greenbacks", 100)
    );

    public static LifetimeVG male_hair_afro_white_LTVG = new LifetimeVG(
        "Afro Hair",
        "Buy this item to unlock this option on the Character screen!",
        "male_hair_afro_white",
        new PurchaseWithVirtualItem("currency_greenbacks", 100)
    );

    public static LifetimeVG male_hair_bedhead_white_LTVG = new LifetimeVG(
        "Bedhead Hair",
        "Buy this item to unlock this option on the Character screen!",
        "male_hair_bedhead_white",
        new PurchaseWithVirtualItem("currency_greenbacks", 100)
    );

    public static LifetimeVG male_hair_mullet_white_LTVG = new LifetimeVG(
        "Mullet Hair",
        "Buy this item to unlock this option on the Character screen!",
        "male_hair_mullet_white",
        new PurchaseWithVirtualItem("currency_greenbacks", 100)
    );

    /// <summary>
    /// The only id here ending in brown, and its display name "Nerd" has no "Hair" suffix.
    /// </summary>
    public static LifetimeVG male_hair_nerd_brown_LTVG = new LifetimeVG(
        "Nerd",
        "Buy this item to unlock this option on the Character screen!",
        "male_hair_nerd_brown",
        new PurchaseWithVirtualItem("currency_greenbacks", 100)
    );

    public static LifetimeVG male_hair_ponytail_white_LTVG = new LifetimeVG(
        "Ponytail",
        "Buy this item to unlock this option on the Character screen!",
        "male_hair_ponytail_white",
        new PurchaseWithVirtualItem("currency_greenbacks", 100)
    );



    public static LifetimeVG male_neck_bowtie_white_LTVG = new LifetimeVG(
        "Bowtie",
        "Buy this item to unlock this option on the Character screen!",
        "male_neck_bowtie_white",
        new PurchaseWithVirtualItem("currency_greenbacks", 100)
    );

    public static LifetimeVG male_neck_tie_white_LTVG = new LifetimeVG(
        "Tie",
        "Buy this item to unlock this option on the Character screen!",
        "male_neck_tie_white",
        new PurchaseWithVirtualItem("currency_greenbacks", 100)
    );

    /// <summary>
    /// The biker top pairs by name with the biker bottom; both ids end in black.
    /// </summary>
    public static LifetimeVG male_top_biker_black_LTVG = new LifetimeVG(
        "Biker Jacket",
        "Buy this item to unlock this option on the Character screen!",
        "male_top_biker_black",
        new PurchaseWithVirtualItem("currency_greenbacks", 100)
    );

    /// <summary>
    /// The item id keeps a hyphen, button-down, that the field name drops. Anything that matches
    /// goods by id has to use the hyphenated string.
    /// </summary>
    public static LifetimeVG male_top_buttondown_white_LTVG = new LifetimeVG(
        "Button Down",
        "Buy this item to unlock this option on the Character screen!",
        "male_top_button-down_white",
        new PurchaseWithVirtualItem("currency_greenbacks", 100)
    );

    /// <summary>
    /// Hyphenated id again: short-sleeve, while the field name says shortsleeve.
    /// </summary>
    public static LifetimeVG male_top_shortsleeve_white_LTVG = new LifetimeVG(
        "Short Sleeve",
        "Buy this item to unlock this option on the Character screen!",
        "male_top_short-sleeve_white",
        new PurchaseWithVirtualItem("currency_greenbacks", 100)
    );

    /// <summary>
    /// Hyphenated id: t-shirt, while the field name says tshirt.
    /// </summary>
    public static LifetimeVG male_top_tshirt_white_LTVG = new LifetimeVG(
        "T-Shirt",
        "Buy this item to unlock this option on the Character screen!",
        "male_top_t-shirt_white",
        new PurchaseWithVirtualItem("currency_greenbacks", 100)
    );

    public static LifetimeVG male_top_vest_white_LTVG = new LifetimeVG(
        "Vest",
        "Buy this item to unlock this option on the Character screen!",
        "male_top_vest_white",
        new PurchaseWithVirtualItem("currency_greenbacks", 100)
    );

    /// <summary>
    /// This id is hyphenated and, unlike the other shared glasses, has no colour suffix.
    /// </summary>
    public static LifetimeVG shared_glasses_hornrimmed_LTVG = new LifetimeVG(
        "Horn Rimmed Glasses",
        "Buy this item to unlock this option on the Character screen!",
        "shared_glasses_horn-rimmed",
        new PurchaseWithVirtualItem("currency_greenbacks", 100)
    );

    public static LifetimeVG shared_glasses_shades_black_LTVG = new LifetimeVG(
        "Shades",
        "Buy this item to unlock this option on the Character screen!",
        "shared_glasses_shades_black",
        new PurchaseWithVirtualItem("currency_greenbacks", 100)
    );

    public static LifetimeVG shared_glasses_sunglasses_white_LTVG = new LifetimeVG(
        "Sunglasses",
        "Buy this item to unlock this option on the Character screen!",
        "shared_glasses_sunglasses_white",
        new PurchaseWithVirtualItem("currency_greenbacks", 100)
    );

    /// <summary>
    /// The only shared hair option, and the last good both here and in GetGoods.
    /// </summary>
    public static LifetimeVG shared_hair_mohawk_white_LTVG = new LifetimeVG(
        "Mohawk",
        "Buy this item to unlock this option on the Character screen!",
        "shared_hair_mohawk_white",
        new PurchaseWithVirtualItem("currency_greenbacks", 100)
    );

    /** IStoreAssets **/

    public int GetVersion() {
        // A fixed literal handed to the store library as the version of this asset set. It is not
        // computed from the lists above, so it changes only when edited by hand.
        return 12;
    }

    /// <summary>
    /// Exactly one currency, which every pack and good in this class names by id.
    /// </summary>
    public VirtualCurrency[] GetCurrencies () {
        return new VirtualCurrency[] {
            GREENBACK_CURRENCY
        };
    }

    /// <summary>
    /// Builds a new array on each call holding 43 goods: the six gameplay items first, then 17
    /// female, 16 male and 4 shared unlocks. Its order differs slightly from the declarations, with
    /// coffee and cake placed before rubber band.
    /// </summary>
    public VirtualGood[] GetGoods () {
        return new VirtualGood [] {
            DOCTORS_NOTE_VG,
            DOUBLE_AMMO_LTVG,
            UNLOCK_COFFEE_LTVG,
            UNLOCK_CAKE_LTVG,
            UNLOCK_RUBBERBAND_LTVG,
            UNLOCK_CORD_LTVG,

            female_bottom_pants_white_LTVG,
            female_dress_long_white_LTVG,
            female_dress_princess_white_LTVG,
            female_dress_sundress_white_LTVG,
            female_feet_boots_white_LTVG,
            female_feet_shoes_white_LTVG,
            female_feet_slippers_white_LTVG,
            female_hair_long_white_LTVG,
            female_hair_page_white_LTVG,
            female_hair_pixie_white_LTVG,
            female_hair_shoulder_white_LTVG,
            female_hair_spiked_white_LTVG,
            female_hair_straight_white_LTVG,
            female_neck_necklace_white_LTVG,
            female_neck_scarf_white_LTVG,
            female_top_sleeveless_white_LTVG,
            female_top_tank_white_LTVG,
            male_bottom_biker_black_LTVG,
            male_bottom_pants_white_LTVG,
            male_bottom_slacks_white_LTVG,
            male_feet_boots_black_LTVG,
            male_hair_afro_white_LTVG,
            male_hair_bedhead_white_LTVG,
            male_hair_mullet_white_LTVG,
            male_hair_nerd_brown_LTVG,
            male_hair_ponytail_white_LTVG,
            male_neck_bowtie_white_LTVG,
            male_neck_tie_white_LTVG,
            male_top_biker_black_LTVG,
            male_top_buttondown_white_LTVG,
            male_top_shortsleeve_white_LTVG,
            male_top_tshirt_white_LTVG,
            male_top_vest_white_LTVG,
            shared_glasses_hornrimmed_LTVG,
            shared_glasses_shades_black_LTVG,
            shared_glasses_sunglasses_white_LTVG,
            shared_hair_mohawk_white_LTVG,
        };
    }

    /// <summary>
    /// The three packs in ascending size. The currency grid reads packs from
    /// StoreInfo.CurrencyPacks and lays them out between its watch-ad row and its restore row.
    /// </summary>
    public VirtualCurrencyPack[] GetCurrencyPacks () {
        return new VirtualCurrencyPack[] {
            GREENBACK_500_PACK,
            GREENBACK_1200_PACK,
            GREENBACK_2000_PACK
        };
    }

    /// <summary>
    /// Returns an empty array rather than null, so callers get zero categories.
    /// </summary>
    public VirtualCategory[] GetCategories() {
        return new VirtualCategory[] {};
    }

}
