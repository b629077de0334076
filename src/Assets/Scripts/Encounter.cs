/*
 * Holds the data for one encounter screen: its text, up to four button labels, an image, an
 * optional enemy and whether combat can follow.
 */
using UnityEngine;

public class Encounter
{
    //Attributes
    public int id { get; set; }
    public string title { get; set; }
    public string flavourText { get; set; }
    public string btn1Txt { get; set; }
    public string btn2Txt { get; set; }
    public string btn3Txt { get; set; }
    public string btn4Txt { get; set; }
    public Sprite sprite { get; set; }
    public EnemyLibrary.Enemy enemy { get; set; }
    public bool isCombat { get; set; }
    internal bool lastEncounter;

    //Initializers
    public Encounter()
    {
        // Text fields start as a single space rather than empty, and lastEncounter is left at
        // false.
        id = 0;
        title = " ";
        flavourText = " ";
        btn1Txt = " ";
        btn2Txt = " ";
        btn3Txt = " ";
        btn4Txt = " ";
        sprite = null;
        enemy = null;
        isCombat = false;
    }
}
