/*
 * Serves localized strings from an XML resource named LocalizationText, kept in a static
 * key-to-text table for the current language. The table loads lazily on first lookup and is
 * rebuilt whenever a different language is set. CreateContent parses the XML and hands the node
 * that holds the entries to AddContent, which keeps each key's text for the active language only.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// The localization text.
/// </summary>
public class LocalizationText
{

	static IDictionary<string, string> _content = new Dictionary<string, string>();
	static string _language = "EN";
	
	/// <summary>
	/// Fixed pool of display nicknames; some names appear more than once.
	/// </summary>
	public static string[] PlayerNicks = new string[] {
        "Ocean", "HuGoBoss", "NightShade", "DeveLoper", "RamPage", "AsLoG", "Product Inside", "Never Muscle", "BroTown", "BanSHe", "Eq1NoX", "Owner", "Light Of God", "Senseii", "CTOwer", "Conquer", "Creepy Boy", "NeedSam", "Different Dark", "ImPaLa", "SeriousDam", "Alpha Static", "ProTeach", "HiTech", "Cheetah", "Lion", "ElectroBuzz", "Refusa Summ", "WoLLeG", "SkyLaB", "iGor", "iLab", "AuthorBam",
        "Ocean Limited", "Product Inside", "BoSSPant", "CeLine", "Crash Lock", "WorldGun", "PL Aurey", "Red Buff", "Invincible", "Fight Club", "Fight LaB", "Unstoppable", "Guard Rott", "Jaguar", "EndlessNegative", "Deimos", "Alquist", "Hulk", "Andreo Nova", "Angleo Fire", "CriminaL", "Apocalypse Leon", "Archeva", "Falcon", "Commander Conquer",
        "BaLYoz", "HighMassive", "JudGe", "Blue Jean", "DarkMoon", "BlackGRY", "BoldTrooP", "SoulKing", "Carry Boss", "Castle Nevia", "KingFighter", "Senqaii", "Chaos Herkul", "Prookie", "Cheno", "Adam Clay", "TheDark", "Cobb QQ", "CR7 Syndax", "DefendYourSeLf", "Kratos TR", "Phonyang", "Powerful", "DeadPooL", "DeepCall", "GeneraL", "Alakazam", "AbRa", "LastSword", "Red Rose", "Echo", "KeyContainer",
        "EndLess", "Excent LaB", "DieForHonor", "ExPulSo", "F1 Herakles", "FightForHonor", "Fight4Hope", "Fly Jumper", "MedalofHonor", "Gamer Szam", "GhostStreet", "FairyTale", "PCH LaB", "Godzilla", "Creative", "GT Alvind", "Hell Impact", "Insomnia", "Hi im Terror", "Hold My Hand", "Limos", "HKS Blow", "Hurricane", "BotosStrike", "Hybird", "HyperionX", "TheDark", "BlackWord", "Negative", "MythArrow", "Irony", "Kaizen", "TeamFighters", "Locked", "HorseMan", "TearsFears", "Loki", "LoveCell", "VWClub", "Torch Boor", "LuTz", "Amphitrite", "LWC", "XWork", "SkyWorker", "Maybach", "Metaxa", "PurposeLess", "Mr Melkor", "MR King", "MortalDance", "Red Burn", "Nors", "CombatARM", "NSV KogeKing", "GeneraL",
        "Volter", "Path Maker", "Pauble", "YoungCrew", "Phantom 1910", "Red Wizard", "Q8Sun", "RLX", "Roo Core", "TheHealer", "RPZ Rocalty", "SKT Bang", "İnfantry", "Demon aLpHa", "The GYM", "Thecrucial", "Fit LaB", "Tudas", "LegionBeta", "Monte_Carlo", "Vavien", "ARMGass", "VOG Thypon", "VBerserk", "Oxynos", "VLC PoweR", "Westron", "AZeroth", "Western_Union", "Whoobies", "Wrynn", "Woa", "ZeroResPect", "Anduin", "TG Thresh", "Holy Spectra", "Lich King",
        "KenPachi", "Aschente", "Thanagor", "InFlames", "Soulfly", "Armeteur", "IcedEarth", "DieAnotherDay", "Kael'Thas", "MortalResistance", "MindLessRookie", "Allience", "CreationEpic", "FightForHonor", "Broken Isles", "StrongUnion", "DreamTheater", "Horde", "Insomnia", "ManiacsArmy", "Scythe of Elune", "PoleStar", "TutoriaLs", "DoomHammer", "Creative", "Creature", "Atiesh", "NoThing2Lose", "LiveYourLife", "Transmogri", "CrawL", "ChromeStar", "ArtifacT",
        "Xecutioner", "NameLessWarrior", "Well of Eternity", "IcedEarth", "DistuRbed", "StormLab", "TheDifference", "Star DusT", "LiquitBalance"
    };

    /// <summary>
    /// Setting a different code clears and rebuilds the table; setting the same code does nothing.
    /// </summary>
    static string Language
    {
        get
        {
            return _language;
        }
        set
        {
            if (_language != value)
            {
                _language = value;
                CreateContent();
            }
        }
    }

    /// <summary>
    /// A missing key leaves content null, and empty text is treated the same way, so key Play with
    /// no entry under DE returns Play[DE].
    /// </summary>
    public static string GetText(string key)
	{
		string content = string.Empty;
		Content.TryGetValue(key, out content);

		if(string.IsNullOrEmpty(content))
			return key + "[" + Language + "]";

		return content;
	}

	public static string GetLanguage()
	{
		return Language;
	}

	public static void SetLanguage(string language)
	{
		// Null or empty input reassigns the current language, which the setter sees as no change,
		// so nothing is reloaded.
		Language = !string.IsNullOrEmpty(language) ? language : Language;
	}

	/// <summary>
	/// An empty table counts as not loaded, so it is rebuilt on each access until it holds at least
	/// one entry.
	/// </summary>
	static IDictionary<string, string> Content
	{
		get
		{
			if(_content == null || _content.Count == 0)
				CreateContent();

			return _content;
		}
	}

	static IDictionary<string, string> GetContent()
	{
		if(_content == null || _content.Count == 0)
			CreateContent();

		return _content;
	}

	/// <summary>
	/// Expects TextKey elements with a name attribute, each holding one child element per language
	/// code.
	/// </summary>
	static void AddContent(XmlNode xNode)
	{
		foreach (XmlNode node in xNode.ChildNodes) 
		{
			if(node.LocalName == "TextKey")
			{
				string key = node.Attributes.GetNamedItem("name").Value;
				string val = string.Empty;
				foreach (XmlNode textNode in node) 
				{
					if(textNode.LocalName == _language)
					{
						val = textNode.InnerText;

						// A key named by more than one TextKey gets a warning message as its text
						// rather than keeping either entry.
						if(_content.ContainsKey(key))
						{
							_content.Remove(key);
							_content.Add (key, key + " has been found multiple times in the XML allowed only once!");
						}
						else
							_content.Add (key, !string.IsNullOrEmpty(val) ? val : "No Text for " + key + " found");
						// Only the first child matching the language is used; keys without one are
						// never added, so GetText falls back for them.
						break; 
					}
				}
			}
		}
	}

	static void CreateContent()
	{
		XmlDocument xDoc = new XmlDocument();
		// With no resolver, external entities and DTDs referenced by the XML are not fetched.
		xDoc.XmlResolver = null;
		xDoc.LoadXml(Resources.Load("LocalizationText").ToString());
		if (xDoc == null) 
		{
			Console.WriteLine ("Couldnt Load Xml");
			return;
		}
		
		// Clearing first keeps entries from the previous language out of the rebuilt table.
		if(_content != null)
			_content.Clear ();
		
		// Entries are read from the first child of the document's second top-level node, so the
		// XML must have a node, such as a declaration, before its root element.
		XmlNode xNode = xDoc.ChildNodes.Item (1).ChildNodes.Item (0);
		AddContent(xNode);
	}
}
