using System;
using System.Runtime.InteropServices;

namespace EvviMex.Testing
{
  /// <summary>
  /// SexCode is used to specify the sex of a data row
  /// </summary>
  public enum SexCode
  {
    /// <summary>
    /// Sex code is unknown
    /// </summary>
    unknown = 0
    ,
    /// <summary>
    /// Male
    /// </summary>
    male
    ,
    /// <summary>
    /// Female
    /// </summary>
    female
  }

  /// <summary>
  /// Class for generating testing data
  /// </summary>
  [ComVisible(true)]
  [Guid("03E34B49-78F7-49ea-B8C6-1AF81AC67C87")]
  public interface IDataGenerator
  {
    /// <summary>
    /// Returns a randomized generated number between minValue and maxValue
    /// </summary>
    /// <param name="minValue">Min value</param>
    /// <param name="maxValue">Max value</param>
    /// <returns>randomized number</returns>
    Int32 GetRndNumber(Int32 minValue, Int32 maxValue);

    /// <summary>
    /// Returns a randomized sex code(male or female, ratio= 1 : 1)
    /// </summary>
    /// <returns>male | female</returns>
    SexCode GetSexCode();

    /// <summary>
    /// Returns a randomized sex code(male or female, ratio=ratioMaleToFemale)
    /// </summary>
    /// <param name="ratioMaleToFemale">>0 = male % , <0 = female% </param>
    /// <returns>male | female</returns>
    SexCode GetSexCode(Int32 ratioMaleToFemale);

    /// <summary>
    /// Returns a randomized last name
    /// </summary>
    String GetLastName();

    /// <summary>
    /// Returns a randomized first name based on the given SexCode
    /// </summary>
    String GetFirstName(SexCode sexCode);
  }

  /// <summary>
  /// Generates test data randomly based on very simple logic
  /// </summary>
  public class DataGenerator : IDataGenerator
  {
    /// <summary>
    /// Each list has its own Random, so drawing from one list does not shift the sequence of
    /// another.
    /// </summary>
    private Random rndFirstName = new Random();
    private Random rndLastName = new Random();
    private Random rndNumber = new Random();
    private Random rndOE = new Random();
    private Random rndTeam = new Random();
    private String[] MaleFirstNames = new String[] 
    {
        "Anton", "Adrian", "Andreas", "Albert", "Beat", "Bruno", "Christian", 
        "Carlo", "Daniel", "Ernst", "Erwin", "Fritz", "Hans", "Hanspeter", 
        "Heinz", "Jürg", "Kurt", "Karl", "Lars", "Lorenz", "Marcel", "Marc", 
        "Marco", "Martin", "Manfred", "Oliver", "Patrick", "Paul", "Peter", 
        "Philippe", "René", "Roman", "Roger", "Roland", "Robert", "Rolf", 
        "Stefan", "Simon", "Thomas", "Theo", "Ulrich", "Urs", "Werner",
        "Willy", "Walter", "Yves"
    };

    private String[] FemaleFirstNames = new String[]
    {
        "Anna", "Andrea", "Alexandra", "Beatrice", "Barbara", 
        "Cornelia", "Claudia", "Debora", "Elsi", "Esther", 
        "Gabriella", "Heidi", "Jacqueline", "Karin", "Lara", 
        "Margrit", "Monika", "Mirjam", "Marianne", "Nicole", 
        "Patricia", "Romana", "Susanne", "Sandra", "Simone",
        "Silvia","Sonja", "Sibylle", "Trudy", "Ursula", "Vreni",
        "Wanessa", "Yolanda"
    };

    private String[] LastNames = new String[]
    {
        "Bachmann", "Baumgartner", "Bärtschi", "Balsiger", "Berger",
        "Büchi", "Bieri","Blaser", "Bohren", "Burri", "Coletti", 
        "Dähler", "Derflinger", "Eggenberger", "Eschle", "Etter", 
        "Fischer", "Flückiger", "Friedli", "Gehrig", "Gerber", 
        "Gisler", "Hänni", "Hurni", "Junker", "Käser", "Kilchenmann",
        "Kohler", "Koller", "Lehmann", "Lengacher", "Locher", 
        "Lötscher", "Lüthi", "Mäder", "Marti", "Maurer", "Morf",
        "Nüssli", "Nydegger", "Nyffenegger", "Pfister", "Porchet",
        "Ramseier", "Rieder", "Ryser","Schäfer", "Schmid", "Schnyder", 
        "Siegrist","Steinmann","Stettler", "Stoller", "Suter", 
        "Trachsler", "Thommen", "Vogel", "Wagner","Wenger", "Wyss", 
        "Wyssen", "Zaugg", "Zbinden", "Zimmermann", "Zurbrügg", "Zwahlen"
    };

    private String[] OE = new String[]
    {
        "Verkauf", 
        "Marketing", 
        "Produktion", 
        "Buchhaltung", 
        "Geschäftsleitung"
    };
    private String[] Team = new String[]
    {
        "Zürich", 
        "Bern", 
        "Luzern", 
        "Basel", 
        "St. Gallen"
    };
    private String[] OE_IXTEREN = new String[]
    {
        "C", "CA", "CF", "CP", "CV", "F", "G", "H", "I", "IA", "IB", "IBB", "IBD", "IC", "IE", "IL",
        "IN", "K", "P", "PB", "PC", "PM", "PS", "WA", "WD", "WF", "WO", "WS", "WT", "ZA", "ZL", "ZP", "ZT"
    };
    private String[] OEText_IXTEREN = new String[]
    {
    };

    /// <summary>
    /// Constructor
    /// </summary>
    public DataGenerator()
    {
    }

    #region IDataGenerator Members

    /// <summary>
    /// Returns a randomized generated number between minValue and maxValue
    /// </summary>
    /// <param name="minValue">Min value</param>
    /// <param name="maxValue">Max value</param>
    /// <returns>randomized number</returns>
    public Int32 GetRndNumber(Int32 minValue, Int32 maxValue)
    {
      // maxValue is inclusive here, while Random.Next excludes its upper bound, hence the +1.
      // minValue must not exceed maxValue, or Next throws ArgumentOutOfRangeException. At maxValue
      // = Int32.MaxValue the addition overflows and the call fails.
      return rndNumber.Next(minValue, maxValue + 1);
    }

    /// <summary>
    /// Returns a randomized sex code(male or female, ratio= 1 : 1)
    /// </summary>
    /// <returns>male | female</returns>
    public SexCode GetSexCode()
    {
      // Ratio 2 is what gives the 1:1 split, because one draw in two returns 1.
      return GetSexCode(2);
    }

    /// <summary>
    /// Returns a randomized sex code(male or female, ratio=ratioMaleToFemale)
    /// </summary>
    /// <param name="RatioMaleToFemale">>0 = male % , <0 = female% </param>
    /// <returns>male | female</returns>
    public SexCode GetSexCode(Int32 RatioMaleToFemale)
    {
      // A ratio of 0 is treated like 1, so it always yields male. Next(0) would also only return
      // 0.
      if (RatioMaleToFemale == 0)
        RatioMaleToFemale = 1;
      if (RatioMaleToFemale > 0)
      {
        // Next(n) returns 0 to n-1, so the result is 1 in only one draw out of n. Ratio 2 gives
        // 1:1, ratio 4 gives one female in four, and ratio 1 always gives male because Next(1) is
        // always 0.
        if (rndNumber.Next(RatioMaleToFemale) == 1)
          return SexCode.female;
        else
          return SexCode.male;
      }
      else
      {
        // Negative ratios mirror the positive case with the sexes swapped. For example, -4 gives
        // one male in four and -1 always gives female.
        RatioMaleToFemale *= -1;
        if (rndNumber.Next(RatioMaleToFemale) == 1)
          return SexCode.male;
        else
          return SexCode.female;
      }
    }

    /// <summary>
    /// Returns a randomized first name based on the given SexCode
    /// </summary>
    /// <param name="sexCode">sex code</param>
    /// <returns>first name</returns>
    public String GetFirstName(SexCode sexCode)
    {
      Int32 ix;
      switch (sexCode)
      {
        case SexCode.male:
          ix = rndFirstName.Next(MaleFirstNames.Length);
          return MaleFirstNames[ix];
        case SexCode.female:
          ix = rndFirstName.Next(FemaleFirstNames.Length);
          return FemaleFirstNames[ix];
        // Reached for unknown and for any other value cast to SexCode. Female and male are each
        // picked half the time, then a name is drawn from that list.
        default:
          if (rndFirstName.Next(2) > 0)
          {
            ix = rndFirstName.Next(FemaleFirstNames.Length);
            return FemaleFirstNames[ix];
          }
          else
          {
            ix = rndFirstName.Next(MaleFirstNames.Length);
            return MaleFirstNames[ix];
          }
      }
    }

    /// <summary>
    /// Returns a randomized last name.  A last name is chosen from a list of 
    /// pre-determined last names
    /// </summary>
    /// <returns>last name</returns>
    public String GetLastName()
    {
      Int32 ix = rndLastName.Next(LastNames.Length);
      return LastNames[ix];
    }

    /// <summary>
    /// Not declared in IDataGenerator, so callers that only hold that interface cannot reach it.
    /// </summary>
    public String GetOE()
    {
      Int32 ix = rndOE.Next(OE.Length);
      return OE[ix];
    }

    /// <summary>
    /// Not declared in IDataGenerator either, unlike the name and sex methods.
    /// </summary>
    public String GetTeam()
    {
      Int32 ix = rndTeam.Next(Team.Length);
      return Team[ix];
    }

    #endregion
  }


}
