/*
 * One race tier: its name, type and the races listed in it.
 */
using UnityEngine;

[System.Serializable]
public class PullMenuCategory
{
	public string name;
	public PullMenuCategoryType categoryType;
	public PullMenuItem[] items;
}
