/*
 * Declares the game's in-app store catalogue for the Soomla Store library and answers questions
 * about which characters the player owns. Static fields are built in declaration order: ID maps,
 * two virtual currencies, equippable characters, power-ups with upgrade chains, crystal packs sold
 * through the market, and two categories. The IStoreAssets methods hand these same objects to the
 * store when it is initialised. The static helpers read balances through StoreInventory and
 * StoreInfo, so their answers depend on the store having been initialised with this catalogue. The
 * six characters keyed in MinikPriceType are priced in the second currency, and two of the helpers
 * skip them.
 */
using UnityEngine;
using System.Collections.Generic;
using Soomla.Store;






/// <summary>
/// A value pair of a resource type and an integer price. Being a struct, it is copied on
/// assignment, so changing a field on a copy leaves the original unchanged.
/// </summary>
public struct ManPrice
{
	public RESTYPE resType;
	public int price;

	/// <summary>
	/// A struct constructor must assign every field before it returns, so both fields are set here
	/// even when the caller passes defaults.
	/// </summary>
	public ManPrice( RESTYPE rt, int p )
	{
		resType = rt;
		price = p;
	}
}

/// <summary>
/// Implements the IStoreAssets contract: GetVersion and the four Get methods are what the store
/// reads when it is initialised. Every catalogue object is a static field, so all instances share
/// one set of goods, created once when the class is first touched.
/// </summary>
public class MinikAssets : IStoreAssets
{
		  
		//  *********************     GOOLE PLAY IDS    ******************

	private static string GOOGLE_COINS_PACK_MINI_ID = "crystal_pack_small";
	/// <summary>
	/// Market product IDs, which the pack definitions further down pass to PurchaseWithMarket. They
	/// are non-const statics, so they must stay declared above those packs; otherwise the packs
	/// would be initialised while these fields are still null.
	/// </summary>
	private static string GOOGLE_COINS_PACK_MID_ID = "crystal_pack_medium";
	private static string GOOGLE_COINS_PACK_MAX_ID = "crystal_pack_big";
	
	/// <summary>
	/// Market product ID for the all-characters good; it follows the same ordering rule as the pack
	/// IDs above.
	/// </summary>
	private static string GOOGLE_MINIKS_PACK_ID = "miniks_pack";
	
	//  *********************     IDS    ******************
	
		public const string CRYSTAL_CURRENCY_ITEM_ID   = "currency_crystal";
		/// <summary>
		/// The two currency item IDs are const, so any initializer can use them regardless of
		/// position. Every PurchaseWithVirtualItem price in this class names one of them.
		/// </summary>
		public const string FAKES_CURRENCY_ITEM_ID   = "fakes_crystal";

		/// <summary>
		/// Main currency. It pays for the first twenty characters, every power-up and upgrade, and
		/// is the currency the three market packs add to.
		/// </summary>
		public static VirtualCurrency CRYSTAL_CURRENCY       = new VirtualCurrency(
			"Crystals",								    		// name
			"",									    // description
			CRYSTAL_CURRENCY_ITEM_ID				// item id
		);
		/// <summary>
		/// Second currency. Only the six characters keyed in MinikPriceType and the ad-removal good
		/// are priced in it.
		/// </summary>
		public static VirtualCurrency FAKES_CURRENCY       = new VirtualCurrency(
						"Not crystals",								    		// name
						"",									    // description
		                FAKES_CURRENCY_ITEM_ID				// item id
		);


		/// <summary>
		/// Maps each MINIKS value to its store item ID; it holds 26 entries, one per character
		/// good. The helpers at the end index it for every value returned by Enum.GetValues, so an
		/// enum member without an entry here makes them throw KeyNotFoundException. It must stay
		/// above the character fields, because static initializers run in textual order and
		/// indexing it earlier would hit a null dictionary.
		/// </summary>
		public static Dictionary< MINIKS, string > minikIds = new Dictionary<MINIKS, string> 
		{
			{ MINIKS.MINIK, "minik_character" }, 
			{ MINIKS.MINI, "mini_character" }, 
			{ MINIKS.ALIEN, "alien_character" }, 
			{ MINIKS.NOMADY, "nomady_character" }, 
			{ MINIKS.ALIENTO, "aliento_character" }, 
			{ MINIKS.ELFY, "elfy_character" }, 
			{ MINIKS.MADAM, "madam_character" }, 
			{ MINIKS.CATTY, "catty_character" }, 
		    { MINIKS.CHIKY, "chiky_character" }, 
		    { MINIKS.MOONKIN, "moonkin_character" }, 
		    { MINIKS.HIPSTER, "hipster_character" }, 
		    { MINIKS.STEAMY, "steamy_character" }, 
		    { MINIKS.GYDRO, "gydro_character" }, 
		    { MINIKS.ROSY, "rosy_character" }, 
		    { MINIKS.MEHANICO, "mehanico_character" }, 
			{ MINIKS.PYRO, "pyro_character" }, 
		    { MINIKS.SMOKY, "smoky_character" }, 
		    { MINIKS.ELECTRO, "electro_character" }, 
		    { MINIKS.SUNNY, "sunny_character" }, 
		    { MINIKS.DIABLO, "diablo_character" }, 
			{ MINIKS.KIARIK, "kiarik_character" }, 
			{ MINIKS.PLASMO, "plasmo_character" }, 
			{ MINIKS.NINJA, "ninja_character" },
			{ MINIKS.JOILY, "joily_character" },
			{ MINIKS.PIKA, "pika_character" },
			{ MINIKS.SPIDY, "spidy_character" },

		};
		/// <summary>
		/// Characters use the CATEGORY equipping model, so equipping one character unequips
		/// whichever other good of the Characters category was equipped. Crystal prices come in
		/// tiers: the ten characters from here to Moonkin cost 100, the next five cost 200, and
		/// five more cost 300.
		/// </summary>
		public static VirtualGood MINIK_CHR = new EquippableVG(  EquippableVG.EquippingModel.CATEGORY,																//equip
		                                                         "Minik",								    		// name
		                                                         "",									    // description
		                                                         minikIds[MINIKS.MINIK],					    		// item id
		                                                         new PurchaseWithVirtualItem( CRYSTAL_CURRENCY_ITEM_ID, 100 )   // purchase type (VI )
			);
		public static VirtualGood MINI_CHR = new EquippableVG(  EquippableVG.EquippingModel.CATEGORY,																//equip
					                                                    "Mini",								    		// name
					                                                    "",									    // description
						                                                minikIds[MINIKS.MINI],					    		// item id
		                              new PurchaseWithVirtualItem( CRYSTAL_CURRENCY_ITEM_ID, 100 )     // purchase type (VI )
			);
		public static VirtualGood ALIEN_CHR = new EquippableVG(  EquippableVG.EquippingModel.CATEGORY,																//equip
			                                                    "Alien",								    		// name
			                                                    "",									    // description
			                                                      minikIds[MINIKS.ALIEN],					    		// item id
                              new PurchaseWithVirtualItem( CRYSTAL_CURRENCY_ITEM_ID, 100 )         // purchase type (VI )
			);
		public static VirtualGood NOMADY_CHR = new EquippableVG(  EquippableVG.EquippingModel.CATEGORY,																//equip
			                                                    "Nomady",								    		// name
			                                                    "",									    // description
			                                                     minikIds[MINIKS.NOMADY],					    		// item id
                              new PurchaseWithVirtualItem( CRYSTAL_CURRENCY_ITEM_ID, 100 )         // purchase type (VI )
			);
		public static VirtualGood ALIENTO_CHR = new EquippableVG(  EquippableVG.EquippingModel.CATEGORY,																//equip
			                                                    "Aliento",								    		// name
			                                                    "",									    // description
			                                                      minikIds[MINIKS.ALIENTO],					    		// item id
                              new PurchaseWithVirtualItem( CRYSTAL_CURRENCY_ITEM_ID, 100 )         // purchase type (VI )
			);
		public static VirtualGood ELFY_CHR = new EquippableVG(  EquippableVG.EquippingModel.CATEGORY,																//equip
			                                                    "Elfy",								    		// name
			                                                    "",									    // description
			                                                       minikIds[MINIKS.ELFY],					    		// item id
                              new PurchaseWithVirtualItem( CRYSTAL_CURRENCY_ITEM_ID, 100 )         // purchase type (VI )
			);
		public static VirtualGood MADAM_CHR = new EquippableVG(  EquippableVG.EquippingModel.CATEGORY,																//equip
			                                                    "Madam",								    		// name
			                                                    "",									    // description
			                                                     minikIds[MINIKS.MADAM],					    		// item id
                              new PurchaseWithVirtualItem( CRYSTAL_CURRENCY_ITEM_ID, 100 )         // purchase type (VI )
			);
		public static VirtualGood CATTY_CHR = new EquippableVG(  EquippableVG.EquippingModel.CATEGORY,																//equip
			                                                    "Catty",								    		// name
			                                                    "",									    // description
			                                                      minikIds[MINIKS.CATTY],					    		// item id
			             new PurchaseWithVirtualItem( CRYSTAL_CURRENCY_ITEM_ID, 100 )         // purchase type (VI )
			);

		public static VirtualGood CHIKY_CHR = new EquippableVG(  EquippableVG.EquippingModel.CATEGORY,																//equip
			                                                    "Chiky",								    		// name
			                                                    "",									    // description
			                                                      minikIds[MINIKS.CHIKY],					    		// item id
			                new PurchaseWithVirtualItem( CRYSTAL_CURRENCY_ITEM_ID, 100 )         // purchase type (VI )
			);

		public static VirtualGood MOONKIN_CHR = new EquippableVG(  EquippableVG.EquippingModel.CATEGORY,																//equip
			                                                    "Moonkin",								    		// name
			                                                    "",									    // description
			                                                       minikIds[MINIKS.MOONKIN],					    		// item id
			              new PurchaseWithVirtualItem( CRYSTAL_CURRENCY_ITEM_ID, 100 )         // purchase type (VI )
			);

		/// <summary>
		/// Start of the 200-crystal tier, which runs through Mehanico.
		/// </summary>
		public static VirtualGood HIPSTER_CHR = new EquippableVG(  EquippableVG.EquippingModel.CATEGORY,																//equip
			                                                    "Hipster",								    		// name
			                                                    "",									    // description
			                                                        minikIds[MINIKS.HIPSTER],					    		// item id
			                  new PurchaseWithVirtualItem( CRYSTAL_CURRENCY_ITEM_ID, 200 )         // purchase type (VI )
			);

		public static VirtualGood STEAMY_CHR = new EquippableVG(  EquippableVG.EquippingModel.CATEGORY,																//equip
			                                                    "Steamy",								    		// name
			                                                    "",									    // description
			                                                       minikIds[MINIKS.STEAMY],					    		// item id
			                   new PurchaseWithVirtualItem( CRYSTAL_CURRENCY_ITEM_ID, 200 )         // purchase type (VI )
		                                                         
		                                                         );

		public static VirtualGood GYDRO_CHR = new EquippableVG(  EquippableVG.EquippingModel.CATEGORY,																//equip
			                                                    "Gydro",								    		// name
			                                                    "",									    // description
			                                                       minikIds[MINIKS.GYDRO],					    		// item id
			                    new PurchaseWithVirtualItem( CRYSTAL_CURRENCY_ITEM_ID, 200 )         // purchase type (VI )
			);

		public static VirtualGood ROSY_CHR = new EquippableVG(  EquippableVG.EquippingModel.CATEGORY,																//equip
			                                                    "Rosy",								    		// name
			                                                    "",									    // description
			                                                       minikIds[MINIKS.ROSY],					    		// item id
			                     new PurchaseWithVirtualItem( CRYSTAL_CURRENCY_ITEM_ID, 200 )         // purchase type (VI )
			);

		public static VirtualGood MEHANICO_CHR = new EquippableVG(  EquippableVG.EquippingModel.CATEGORY,																//equip
			                                                    "Mehanico",								    		// name
			                                                    "",									    // description
			                                                          minikIds[MINIKS.MEHANICO],					    		// item id
			                      new PurchaseWithVirtualItem( CRYSTAL_CURRENCY_ITEM_ID, 200 )         // purchase type (VI )
			);

		/// <summary>
		/// Start of the 300-crystal tier, which runs through Spidy. The display names are passed
		/// exactly as written, in lowercase, except for Spidy.
		/// </summary>
		public static VirtualGood PLASMO_CHR = new EquippableVG(  EquippableVG.EquippingModel.CATEGORY,																//equip
			                                                    "plasmo",								    		// name
			                                                    "",									    // description
			                                                          minikIds[MINIKS.PLASMO],					    		// item id
			                new PurchaseWithVirtualItem( CRYSTAL_CURRENCY_ITEM_ID, 300 )             // purchase type (VI )
			);

		public static VirtualGood NINJA_CHR = new EquippableVG(  EquippableVG.EquippingModel.CATEGORY,																//equip
			                                                    "ninja",								    		// name
			                                                    "",									    // description
			                                                           minikIds[MINIKS.NINJA],					    		// item id
			                              new PurchaseWithVirtualItem( CRYSTAL_CURRENCY_ITEM_ID, 300 )         // purchase type (VI )
			);
		public static VirtualGood JOILY_CHR = new EquippableVG(  EquippableVG.EquippingModel.CATEGORY,																//equip
			                                                    "joily",								    		// name
			                                                    "",									    // description
			                                                            minikIds[MINIKS.JOILY],					    		// item id
			                             new PurchaseWithVirtualItem( CRYSTAL_CURRENCY_ITEM_ID, 300 )         // purchase type (VI )
			);
		public static VirtualGood PIKA_CHR = new EquippableVG(  EquippableVG.EquippingModel.CATEGORY,																//equip
			                                                    "pika",								    		// name
			                                                    "",									    // description
			                                                           minikIds[MINIKS.PIKA],					    		// item id
			                              new PurchaseWithVirtualItem( CRYSTAL_CURRENCY_ITEM_ID, 300 )         // purchase type (VI )
			);
		public static VirtualGood SPIDY_CHR = new EquippableVG(  EquippableVG.EquippingModel.CATEGORY,																//equip
			                                                    "Spidy",								    		// name
			                                                    "",									    // description
			                                                          minikIds[MINIKS.SPIDY],					    		// item id
			                                   new PurchaseWithVirtualItem( CRYSTAL_CURRENCY_ITEM_ID, 300 )         // purchase type (VI )
			);



		/// <summary>
		/// These six characters are priced in the second currency, with amounts ranging from 1 for
		/// Kiarik to 200000 for Diablo. They are exactly the keys of MinikPriceType, which
		/// haveUnBoughtMiniks and canAffordMinik use as a filter. Moving a character between
		/// currencies therefore means changing both this price and that map, or the helpers will
		/// count it in the wrong group.
		/// </summary>
		public static VirtualGood PYRO_CHR = new EquippableVG(  EquippableVG.EquippingModel.CATEGORY,																//equip
		                                                       "Pyro",								    		// name
		                                                       "",									    // description
		                                                       minikIds[MINIKS.PYRO],					    		// item id
		                                                       new PurchaseWithVirtualItem( FAKES_CURRENCY_ITEM_ID, 100 )         // purchase type (VI )
		                                                       );
		public static VirtualGood SMOKY_CHR = new EquippableVG(  EquippableVG.EquippingModel.CATEGORY,																//equip
		                                                        "Smoky",								    		// name
		                                                        "",									    // description
		                                                        minikIds[MINIKS.SMOKY],					    		// item id
		                                                        new PurchaseWithVirtualItem( FAKES_CURRENCY_ITEM_ID, 2000 )         // purchase type (VI )
		                                                        );
		public static VirtualGood ELECTRO_CHR = new EquippableVG(  EquippableVG.EquippingModel.CATEGORY,																//equip
		                                                          "Electro",								    		// name
		                                                          "",									    // description
		                                                          minikIds[MINIKS.ELECTRO],					    		// item id
		                                                          new PurchaseWithVirtualItem( FAKES_CURRENCY_ITEM_ID, 300 )         // purchase type (VI )
		                                                          );
		public static VirtualGood SUNNY_CHR = new EquippableVG(  EquippableVG.EquippingModel.CATEGORY,																//equip
		                                                        "Sunny",								    		// name
		                                                        "",									    // description
		                                                        minikIds[MINIKS.SUNNY],					    		// item id
		                                                        new PurchaseWithVirtualItem( FAKES_CURRENCY_ITEM_ID, 50 )         // purchase type (VI )
		                                                        );
		public static VirtualGood DIABLO_CHR = new EquippableVG(  EquippableVG.EquippingModel.CATEGORY,																//equip
		                                                         "Diablo",								    		// name
		                                                         "",									    // description
		                                                         minikIds[MINIKS.DIABLO],					    		// item id
		                                                         new PurchaseWithVirtualItem( FAKES_CURRENCY_ITEM_ID, 200000 )         // purchase type (VI )
		                                                         );
		public static VirtualGood KIARIK_CHR = new EquippableVG(  EquippableVG.EquippingModel.CATEGORY,																//equip
		                                                         "Kiarik",								    		// name
		                                                         "",									    // description
		                                                         minikIds[MINIKS.KIARIK],					    		// item id
		                                                             new PurchaseWithVirtualItem( FAKES_CURRENCY_ITEM_ID, 1 )         // purchase type (VI )
		                                                         );

		
		/// <summary>
		/// Attaches a RESTYPE to each second-currency character. In this class only the keys are
		/// read, as the test that excludes these characters from haveUnBoughtMiniks and
		/// canAffordMinik.
		/// </summary>
		public static Dictionary< MINIKS, RESTYPE > MinikPriceType = new Dictionary<MINIKS, RESTYPE >()
		{
			{ MINIKS.PYRO, RESTYPE.FIREDEATHS },
			{ MINIKS.SMOKY, RESTYPE.SPRINT },
			{ MINIKS.ELECTRO, RESTYPE.PLAYS },
			{ MINIKS.SUNNY, RESTYPE.CHALLENGE },
			{ MINIKS.DIABLO, RESTYPE.DISTANCE },
			{ MINIKS.KIARIK, RESTYPE.ADS },
		};

	
		/// <summary>
		/// Item ID of the ad-removal good; it is not a member of either category.
		/// </summary>
		public static string PIC_ADS_BLOCK_ID = "no_ads";

		/// <summary>
		/// A lifetime good is owned once rather than stacked, and this one costs 1 unit of the
		/// second currency.
		/// </summary>
		public static VirtualGood PIC_ADS_BLOCK = new LifetimeVG(
						"AdBlock", 						// name
			                                             "No interstitial ads", 						// description
			                                             PIC_ADS_BLOCK_ID,						// item id
			                                             new PurchaseWithVirtualItem( FAKES_CURRENCY_ITEM_ID, 1 )         // purchase type (VI )
		                     
			);

		
		
		//  *********************     MINIKS   ******************
		public static VirtualCategory MINIKS_CATEGORY = new VirtualCategory (
			"Characters", new List<string> (minikIds.Values)
			);



		/// <summary>
		/// Maps power-up enum values to item IDs, including the four upgrade levels of each of the
		/// two upgradable power-ups. It must stay above the goods that index it. POWERUP_CATEGORY
		/// copies all of its values, so the upgrade-level IDs are members of that category too.
		/// </summary>
		public static Dictionary< POWERUPS, string > powerUpIds = new Dictionary<POWERUPS, string >()
		{
			{ POWERUPS.COIN_CHANCE, "coinChancePwr0" }, 
			{ POWERUPS.COIN_CHANCE_U1, "coinChancePwr1" },
			{ POWERUPS.COIN_CHANCE_U2, "coinChancePwr2" },
			{ POWERUPS.COIN_CHANCE_U3, "coinChancePwr3" },
			{ POWERUPS.COIN_CHANCE_U4, "coinChancePwr4" },
			{ POWERUPS.DOUBLE_COIN, "doubleCoinPwr0" },
			{ POWERUPS.DOUBLE_COIN_U1, "doubleCoinPwr1" },
			{ POWERUPS.DOUBLE_COIN_U2, "doubleCoinPwr2" },
			{ POWERUPS.DOUBLE_COIN_U3, "doubleCoinPwr3" },
			{ POWERUPS.DOUBLE_COIN_U4, "doubleCoinPwr4" },
			{ POWERUPS.COIN_MAGNET, "coinMagnetPwr" },
			{ POWERUPS.METEOR_DEFENCE, "meteorDefencePwr" },
			{ POWERUPS.NOTIME, "noTimePwr" },
			{ POWERUPS.OBSTICLE_DEFENCE, "obsticleDefencePwr" },
			{ POWERUPS.TRIPLE_JUMP, "tripleJumpPwr" },
		};

		//  *********************     POWER UPS    ******************
		public static VirtualCategory POWERUP_CATEGORY = new VirtualCategory (
			"PowerUp", new List<string> (powerUpIds.Values)
			);








		/// <summary>
		/// Single-use goods add one to their balance per purchase, and that balance is what a game
		/// draws on. The three defined here each cost 30 crystals.
		/// </summary>
		public static VirtualGood COINMAGNET_GOOD = new SingleUseVG(
			"Crystal magnet",							// name
			"Attract crystals for a single game",									    // description
			powerUpIds[POWERUPS.COIN_MAGNET],						// item id.......................................
			new PurchaseWithVirtualItem( CRYSTAL_CURRENCY_ITEM_ID, 30 )         // purchase type (VI )
			);

		public static VirtualGood METEORDEFENCE_GOOD = new SingleUseVG(
			"Orbital defence",							// name
			"Defence from meteorites for a single game",									    // description
			powerUpIds[POWERUPS.METEOR_DEFENCE],						// item id.......................................
			new PurchaseWithVirtualItem( CRYSTAL_CURRENCY_ITEM_ID, 30 )         // purchase type (VI )
			);
		public static VirtualGood OBSTICLEDEFENCE_GOOD = new SingleUseVG(
			"Garbage collector",							
			"Defence from anoying obsticles for a single game",									    
			powerUpIds[POWERUPS.OBSTICLE_DEFENCE],						
			new PurchaseWithVirtualItem( CRYSTAL_CURRENCY_ITEM_ID, 30 )         
			);

		/// <summary>
		/// Lifetime power-ups are owned once: the slow-time good costs 2000 crystals and the triple
		/// jump costs 5000.
		/// </summary>
		public static VirtualGood NOTIME_GOOD = new LifetimeVG(
			"Sooo sloooow",
			"No time speed up",        // description
			powerUpIds[POWERUPS.NOTIME],						// item id
			new PurchaseWithVirtualItem( CRYSTAL_CURRENCY_ITEM_ID, 2000 )         // purchase type (VI )
			);

		public static VirtualGood TRIPLEJUMP_GOOD = new LifetimeVG(
			"Like a bird",
			"Triple jump",
			powerUpIds[POWERUPS.TRIPLE_JUMP],
			new PurchaseWithVirtualItem( CRYSTAL_CURRENCY_ITEM_ID, 5000 )
			);



		/// <summary>
		/// Base good of the coin-chance chain. Each upgrade below names this ID as the good it
		/// upgrades, so this good must also be returned by GetGoods.
		/// </summary>
		public static VirtualGood COINCHANCE_GOOD_L0 = new LifetimeVG(
			"Lucky",
			"Increase coin appearance chance",        // description
			powerUpIds[POWERUPS.COIN_CHANCE],						// item id
			new PurchaseWithVirtualItem( CRYSTAL_CURRENCY_ITEM_ID, 50 )         // purchase type (VI )
			);
		/// <summary>
		/// The UpgradeVG arguments are, in order: the upgraded good, the next level, the previous
		/// level, name, description, this level's ID and price. Level 1 has a null previous level
		/// and points to U2 as the next. Buying the whole chain costs 50 + 100 + 150 + 200 + 250 =
		/// 750 crystals.
		/// </summary>
		public static VirtualGood COINCHANCE_UPGRADE_L1 = new UpgradeVG (
			powerUpIds[POWERUPS.COIN_CHANCE],
			powerUpIds[POWERUPS.COIN_CHANCE_U2],
			null,
			"Coin chance l1",
			"+5% to coin appearence",
			powerUpIds[POWERUPS.COIN_CHANCE_U1],
			new PurchaseWithVirtualItem( CRYSTAL_CURRENCY_ITEM_ID, 100 )         // purchase type (VI )
			);
		/// <summary>
		/// Each middle level links both ways, here back to U1 and forward to U3. Renaming a level's
		/// ID means updating the next and previous fields of its neighbours as well.
		/// </summary>
		public static VirtualGood COINCHANCE_UPGRADE_L2 = new UpgradeVG (
			powerUpIds[POWERUPS.COIN_CHANCE],
			powerUpIds[POWERUPS.COIN_CHANCE_U3],
			powerUpIds[POWERUPS.COIN_CHANCE_U1],
			"Coin chance l2",
			"+5% to coin appearence",
			powerUpIds[POWERUPS.COIN_CHANCE_U2],
			new PurchaseWithVirtualItem( CRYSTAL_CURRENCY_ITEM_ID, 150 )         // purchase type (VI )
			);
		public static VirtualGood COINCHANCE_UPGRADE_L3 = new UpgradeVG (
			powerUpIds[POWERUPS.COIN_CHANCE],
			powerUpIds[POWERUPS.COIN_CHANCE_U4],
			powerUpIds[POWERUPS.COIN_CHANCE_U2],
			"Coin chance l3",
			"+5% to coin appearence",
			powerUpIds[POWERUPS.COIN_CHANCE_U3],
			new PurchaseWithVirtualItem( CRYSTAL_CURRENCY_ITEM_ID, 200 )         // purchase type (VI )
			);
		/// <summary>
		/// The last level has a null next level, which ends the chain after U4.
		/// </summary>
		public static VirtualGood COINCHANCE_UPGRADE_L4 = new UpgradeVG (
			powerUpIds[POWERUPS.COIN_CHANCE],
			null,
			powerUpIds[POWERUPS.COIN_CHANCE_U3],
			"Coin chance l4",
			"+5% to coin appearence",
			powerUpIds[POWERUPS.COIN_CHANCE_U4],
			new PurchaseWithVirtualItem( CRYSTAL_CURRENCY_ITEM_ID, 250 )         // purchase type (VI )
			);

		/// <summary>
		/// Base good of the double-coin chain. With its four upgrades at 200, 300, 400 and 500, the
		/// full chain costs 100 + 1400 = 1500 crystals.
		/// </summary>
		public static VirtualGood DOUBLECOIN_GOOD_L0 = new LifetimeVG(
			"Double coin",
			"Double coin apprence ",        // description
			powerUpIds[POWERUPS.DOUBLE_COIN],						// item id
			new PurchaseWithVirtualItem( CRYSTAL_CURRENCY_ITEM_ID, 100 )         // purchase type (VI )
		);
		/// <summary>
		/// Level 1 of the double-coin chain: its previous level is null and its next is U2,
		/// mirroring the coin-chance links.
		/// </summary>
		public static VirtualGood DOUBLECOIN_UPGRADE_L1 = new UpgradeVG (
			powerUpIds[POWERUPS.DOUBLE_COIN],
			powerUpIds[POWERUPS.DOUBLE_COIN_U2],
			null,
			"Double coinl1",
			"Double coin apprear 200 meters eurlier",
			powerUpIds[POWERUPS.DOUBLE_COIN_U1],
			new PurchaseWithVirtualItem( CRYSTAL_CURRENCY_ITEM_ID, 200 )         // purchase type (VI )
		);
		public static VirtualGood DOUBLECOIN_UPGRADE_L2 = new UpgradeVG (
			powerUpIds[POWERUPS.DOUBLE_COIN],
			powerUpIds[POWERUPS.DOUBLE_COIN_U3],
			powerUpIds[POWERUPS.DOUBLE_COIN_U1],
			"Double coinl2",
			"Double coin apprear 200 meters eurlier",
			powerUpIds[POWERUPS.DOUBLE_COIN_U2],
			new PurchaseWithVirtualItem( CRYSTAL_CURRENCY_ITEM_ID, 300 )         // purchase type (VI )
		);
		public static VirtualGood DOUBLECOIN_UPGRADE_L3 = new UpgradeVG (
			powerUpIds[POWERUPS.DOUBLE_COIN],
			powerUpIds[POWERUPS.DOUBLE_COIN_U4],
			powerUpIds[POWERUPS.DOUBLE_COIN_U2],
			"Double coinl3",
			"Double coin apprear 200 meters eurlier",
			powerUpIds[POWERUPS.DOUBLE_COIN_U3],
			new PurchaseWithVirtualItem( CRYSTAL_CURRENCY_ITEM_ID, 400 )         // purchase type (VI )
		);
		public static VirtualGood DOUBLECOIN_UPGRADE_L4 = new UpgradeVG (
			powerUpIds[POWERUPS.DOUBLE_COIN],
			null,
			powerUpIds[POWERUPS.DOUBLE_COIN_U3],
			"Double coinl4",
			"Double coin apprear 200 meters eurlier",
			powerUpIds[POWERUPS.DOUBLE_COIN_U4],
			new PurchaseWithVirtualItem( CRYSTAL_CURRENCY_ITEM_ID, 500 )         // purchase type (VI )
		);





		/// <summary>
		/// Pack item IDs. SMALL, MEDIUM and LARGE name the three crystal packs, and MINIKS names
		/// the all-characters good. Like the other maps, it must stay above the fields that index
		/// it.
		/// </summary>
		public static Dictionary< PACKS, string > packIds = new Dictionary<PACKS, string >()
		{
			{ PACKS.AD, "ad" }, 
			{ PACKS.SMALL, "coins_mini_id" },
		    { PACKS.MEDIUM, "coins_mid_id" },
		    { PACKS.LARGE, "coins_max_id" },
		    { PACKS.MINIKS, "miniks_pack_id" }
		};
		//  *********************     CURRENCY PACKS  ******************
		public static VirtualCurrencyPack MINI_PACK = new VirtualCurrencyPack(
			"Small pack",
			"Small pack of crystals",
			packIds[PACKS.SMALL],
			2000,
			 CRYSTAL_CURRENCY_ITEM_ID,
			new PurchaseWithMarket(GOOGLE_COINS_PACK_MINI_ID, 0.99)
		);
		/// <summary>
		/// Each pack adds a fixed number of crystals for a real-money market purchase: 2000 for
		/// 0.99, 5000 for 1.99 and 10000 for 2.99. That works out to about 2020, 2513 and 3344
		/// crystals per unit of money, so larger packs give more per unit.
		/// </summary>
		public static VirtualCurrencyPack MID_PACK = new VirtualCurrencyPack(
			"Medium pack",
			"Medium pack of crystals",
			packIds[PACKS.MEDIUM],
			5000,
			 CRYSTAL_CURRENCY_ITEM_ID,
			new PurchaseWithMarket(GOOGLE_COINS_PACK_MID_ID, 1.99)
		);
		public static VirtualCurrencyPack MAX_PACK = new VirtualCurrencyPack(
			"Large pack",
			"Large pack of crystals",
			packIds[PACKS.LARGE],
			10000,
			 CRYSTAL_CURRENCY_ITEM_ID,
			new PurchaseWithMarket(GOOGLE_COINS_PACK_MAX_ID, 2.99)
		);

		/// <summary>
		/// A market-bought lifetime good rather than a currency pack, so it is returned by
		/// GetGoods, not GetCurrencyPacks. No code in this class grants characters when it is
		/// bought; GiveAllMiniks is the helper here that gives every character.
		/// </summary>
		public static LifetimeVG MINIKS_PACK = new LifetimeVG(
			"All Miniks",
			"Unlock all Minks",
			packIds[PACKS.MINIKS],
			new PurchaseWithMarket(GOOGLE_MINIKS_PACK_ID, 2.99)
		);
		


		/// <summary>
		/// Version number the catalogue reports through the IStoreAssets contract; it is the
		/// constant 1.
		/// </summary>
		public int GetVersion()
		{
			return 1;
		}

		


		/// <summary>
		/// Returns both currencies, which between them cover every currency ID named by a
		/// PurchaseWithVirtualItem price in this class.
		/// </summary>
		public VirtualCurrency[] GetCurrencies()
		{
			return new VirtualCurrency[]{
				CRYSTAL_CURRENCY,
				FAKES_CURRENCY
			};
		}
		
		/// <summary>
		/// Returns 43 goods: 26 characters, five power-ups, the two base goods with four upgrade
		/// levels each, the all-characters good and the ad-removal good. A good defined above but
		/// left out of this array is not in the catalogue the store receives. canAffordMinik looks
		/// characters up with StoreInfo.GetItemByItemId, so every character must be listed here.
		/// </summary>
		public VirtualGood[] GetGoods()
		{
			return new VirtualGood[]{
				MINIK_CHR,
				MINI_CHR,
				ALIEN_CHR,
				NOMADY_CHR,
				ALIENTO_CHR,
				ELFY_CHR,
				MADAM_CHR,
				CATTY_CHR,
				CHIKY_CHR,
				MOONKIN_CHR,
				HIPSTER_CHR,
				STEAMY_CHR,
				GYDRO_CHR,
				ROSY_CHR,
				MEHANICO_CHR,
				PYRO_CHR,
				SMOKY_CHR,
				ELECTRO_CHR,
				SUNNY_CHR,
			    DIABLO_CHR,
			    KIARIK_CHR,
			    PLASMO_CHR,
			    NINJA_CHR,
			    JOILY_CHR,
			    PIKA_CHR,
			    SPIDY_CHR,
			
				

				COINMAGNET_GOOD,
				METEORDEFENCE_GOOD,
				OBSTICLEDEFENCE_GOOD,
				NOTIME_GOOD,
				TRIPLEJUMP_GOOD,

				COINCHANCE_GOOD_L0,
				COINCHANCE_UPGRADE_L1,
				COINCHANCE_UPGRADE_L2,
				COINCHANCE_UPGRADE_L3,
				COINCHANCE_UPGRADE_L4,
				DOUBLECOIN_GOOD_L0,
				DOUBLECOIN_UPGRADE_L1,
				DOUBLECOIN_UPGRADE_L2,
				DOUBLECOIN_UPGRADE_L3,
				DOUBLECOIN_UPGRADE_L4,
				MINIKS_PACK,
				PIC_ADS_BLOCK
			};
		}
		
		/// <summary>
		/// Returns the three crystal packs; the all-characters good is listed under GetGoods
		/// instead.
		/// </summary>
		public VirtualCurrencyPack[] GetCurrencyPacks()
		{
			return new VirtualCurrencyPack[]{				
				 MINI_PACK,
				 MID_PACK,
				 MAX_PACK
			};
		}
		
		/// <summary>
		/// Returns both categories. A category holds only item IDs, so every ID in it should also
		/// belong to a good returned by GetGoods.
		/// </summary>
		public VirtualCategory[] GetCategories()
		{
			return new VirtualCategory[]{
				POWERUP_CATEGORY,
		 		MINIKS_CATEGORY
			};
		}

		/// <summary>
		/// Walks the item IDs of the Characters category, which were copied from the values of
		/// minikIds when the category was built, so all 26 characters are covered. It calls
		/// StoreInventory.GiveItem with an amount of 1 for each, including characters whose balance
		/// is already non-zero.
		/// </summary>
		public static void GiveAllMiniks()
		{
						foreach (string minik in MINIKS_CATEGORY.GoodItemIds) 
						{
							
								StoreInventory.GiveItem (minik, 1);
						}
		}

		/// <summary>
		/// Returns true at the first character that is not keyed in MinikPriceType and has a zero
		/// balance. The second if has no braces, so it is the body of the first, and
		/// second-currency characters are never checked. For example, if only Mini is unowned the
		/// result is true; if only Pyro is unowned it is false.
		/// </summary>
		public static bool haveUnBoughtMiniks()
		{

			foreach ( MINIKS minik in System.Enum.GetValues( typeof( MINIKS ) ) )
			{
				if( !MinikPriceType.ContainsKey( minik ) )
				if( StoreInventory.GetItemBalance( minikIds[minik] ) == 0 )
				{
					
					return true;
				}
				
			}
			
			return false;
		}

		/// <summary>
		/// Like haveUnBoughtMiniks, but an unowned crystal-priced character only counts if
		/// CanAfford also passes for it. For example, with 150 crystals and every 100-crystal
		/// character owned, only 200- and 300-crystal characters remain, so the result is false.
		/// With 250 crystals and any 200-crystal character unowned, it is true.
		/// </summary>
		public static bool canAffordMinik()
		{
			foreach ( MINIKS minik in System.Enum.GetValues( typeof( MINIKS ) ) )
			{
				if( !MinikPriceType.ContainsKey( minik ) )
				{
					// The cast assumes each character ID resolves through StoreInfo to a
					// purchasable item, which holds when GetGoods listed it and the store was
					// initialised with this catalogue.
					PurchasableVirtualItem pvi = (PurchasableVirtualItem ) StoreInfo.GetItemByItemId( minikIds[minik] );
					if( pvi.GetBalance() == 0 )
					{
						// CanAfford is checked only after the zero-balance test, so characters
						// already owned never make the result true.
						if( pvi.CanAfford() )
						{
							return true;
						}
					}
				}
			}
			return false;
		
		}

		/// <summary>
		/// Checks every MINIKS value, including the six second-currency characters, and returns
		/// false at the first zero balance. It is therefore not the negation of haveUnBoughtMiniks:
		/// with only Pyro unowned, both return false.
		/// </summary>
		public static bool boughtAllMiniks()
		{
			foreach ( MINIKS minik in System.Enum.GetValues( typeof( MINIKS ) ) )
			{
				if( StoreInventory.GetItemBalance( minikIds[minik] ) == 0 )
				{
					
					return false;
				}
				
			}
			
			return true;
		}


}
