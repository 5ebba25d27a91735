/*
 * Returns an untyped ArrayList of the entries a tab shows for a hero id.
 */
using System.Collections;
using LittleEmpire2.GameLogic.UI;
using UnityEngine;

interface TabStrategy
{
    ArrayList FilterData(long heroid);
}
