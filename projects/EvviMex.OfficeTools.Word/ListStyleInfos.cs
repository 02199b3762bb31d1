/*
 * Holds one ListStyleInfo per Word list level and passes each operation on to all nine. Levels are
 * keyed 1 to 9 to match the one-based indices of Word's ListLevels. The same number is passed as
 * listIndex, so each level's variables get their own prefix.
 */
using System.Collections.Generic;
using EvviMex.Collections;
using Microsoft.Office.Interop.Word;

namespace EvviMex.OfficeTools.Word;

/// <summary>
/// Bietet ein serialisierbares Objekt zur Speicherung von ListLevel-Parametern für alle Levels.
/// </summary>
public class ListStyleInfos
{
    #region Members

    /// <summary>
    /// Filled in the constructor with keys 1 to 9 and never changed afterwards, so the lookups in
    /// the loops below always find their entry.
    /// </summary>
    private readonly Dictionary<int, ListStyleInfo> myListLevels;

    #endregion members

    #region constructors

    public ListStyleInfos()
    {
        myListLevels = new Dictionary<int, ListStyleInfo>(9);
        for (int i = 1; i <= 9; i++)
        {
            myListLevels.Add(i, new ListStyleInfo());
        }
    }

    #endregion constructors

    #region public methods

    public void Fill(ListLevels listLevels)
    {
        for (int i = 1; i <= 9; i++)
        {
            myListLevels[i].Fill(listLevels[i]);
        }
    }

    public void Apply(ListLevels listLevels)
    {
        for (int i = 1; i <= 9; i++)
        {
            myListLevels[i].Apply(listLevels[i]);
        }
    }

    public void ReadFromVC(IVariableCollection vc, bool userfriendly = false)
    {
        for (int i = 1; i <= 9; i++)
        {
            myListLevels[i].ReadFromVC(vc, i, userfriendly);
        }
    }

    public void WriteToVC(IVariableCollection vc, bool userfriendly = false)
    {
        for (int i = 1; i <= 9; i++)
        {
            myListLevels[i].WriteToVC(vc, i, userfriendly);
        }
    }

    public void Reset(ListLevels listLevels)
    {
        for (int i = 1; i <= 9; i++)
        {
            myListLevels[i].Reset(listLevels[i]);
        }
    }
    #endregion public methods
}
