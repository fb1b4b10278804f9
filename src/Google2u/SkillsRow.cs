/*
 * Models a table row that has no columns: Length reports zero, and lookups by position or by
 * column name return an empty string, as does ToString.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Google2u
{
  
  [System.Serializable]
  public class SkillsRow : IGoogle2uRow
  {

    // Column Name Indexers
    
    private static Dictionary<string, int> ez;
    
    #region //Constructor
    //
    // Constructor
    //
    public SkillsRow()
    {
       
    }
    #endregion
    
    #region Array Index Access
    //
    // Array Index Access
    public int Length { get{ return 0; } }
    /// <summary>
    /// Passes the index to GetStringDataByIndex, so any index, even a negative one, yields an empty
    /// string instead of throwing.
    /// </summary>
    public string this[int i] { get{ return GetStringDataByIndex(i); } }
    #endregion
    #region Methods
    
    public string GetStringDataByIndex( int index )
    {
      string ret = string.Empty;
      int i = index;
      switch( i )
      {
        default:
        return ret;
      }
    }
    #endregion
    #region Helper Methods
    public string GetStringData( string colID )
    {
      string ret = string.Empty;
      // No column names are matched, so every colID falls to the default branch.
      switch( colID )
      {
        default:
        return ret;
      }
    }
    #endregion
    // Virtual Methods
    public override string ToString()
    {
      string ret = string.Empty;
      return ret;
    }
  } // SkillsRow
} // Google2u
