/*
 * Keeps the player's saved progress and purchases in one lazily created Preferences object. Its
 * constructor loads every value from PlayerPrefs. Each property setter stores the new value and
 * then writes all keys back through Save, so callers never call Save themselves. Reset wipes the
 * store and reloads the defaults. VirtualItem and CurrencyItem are plain serializable records with
 * no behaviour here.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Serializable so its fields can be edited in the Unity inspector wherever it is used as a
/// component field; its Price is an int.
/// </summary>
[Serializable]
public class VirtualItem
{
    public string Name;
    public int ItemID;
    public string ItemKey;
    public int Price;
    public int AmountToGive;
    public Sprite Icon;
    public Button ItemButton;
}
[Serializable]
public class CurrencyItem
{
    public string Name;
    public int ItemID;
    public string ItemKey;

    /// <summary>
    /// Unlike VirtualItem, Price is a string here, so no arithmetic can be done on it without
    /// parsing.
    /// </summary>
    public string Price;
    public Sprite Icon;
    public Button ItemButton;
}

/// <summary>
/// Not a MonoBehaviour, so it is created with new and outlives scene loads through the static
/// field.
/// </summary>
public class Preferences
{
    private static Preferences _instance;

    private int _coins;
    private int _ads;


    private int _isRate;

    private int _paint2;
    private int _paint3;
    private int _paint4;
    private int _paint5;

    private int _vinyl2;
    private int _vinyl3;
    private int _vinyl4;
    private int _vinyl5;

    /// <summary>
    /// Private, so Instance is the only way to get an object, and saved values are read as soon as
    /// it exists.
    /// </summary>
    private Preferences()
    {
        Load();
    }

    public static Preferences Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new Preferences();
            }
            return _instance;
        }
    }

    private void Load()
    {
        // Missing keys fall back to defaults: level 1, rateUs 1, everything else 0.
        _isRate = PlayerPrefs.GetInt("israte", 0);
        _level = PlayerPrefs.GetInt("level", 1);
        _coins = PlayerPrefs.GetInt("coins", 0);
        _rateUs = PlayerPrefs.GetInt("rateUs", 1);
        _ads = PlayerPrefs.GetInt("ads", 0);

        _paint2 = PlayerPrefs.GetInt("paint2", 0);
        _paint3 = PlayerPrefs.GetInt("paint3", 0);
        _paint4 = PlayerPrefs.GetInt("paint4", 0);
        _paint5 = PlayerPrefs.GetInt("paint5", 0);

        _vinyl2 = PlayerPrefs.GetInt("vinyl2", 0);
        _vinyl3 = PlayerPrefs.GetInt("vinyl3", 0);
        _vinyl4 = PlayerPrefs.GetInt("vinyl4", 0);
        _vinyl5 = PlayerPrefs.GetInt("vinyl5", 0);
    }

    /// <summary>
    /// Writes every key, not only the one that changed, then flushes so the values reach storage.
    /// </summary>
    private void Save()
    {
        PlayerPrefs.SetInt("paint2", _paint2);
        PlayerPrefs.SetInt("paint3", _paint3);
        PlayerPrefs.SetInt("paint4", _paint4);
        PlayerPrefs.SetInt("paint5", _paint5);

        PlayerPrefs.SetInt("vinyl2", _vinyl2);
        PlayerPrefs.SetInt("vinyl3", _vinyl3);
        PlayerPrefs.SetInt("vinyl4", _vinyl4);
        PlayerPrefs.SetInt("vinyl5", _vinyl5);

        PlayerPrefs.SetInt("israte", _isRate);
        PlayerPrefs.SetInt("level", _level);
        PlayerPrefs.SetInt("coins", _coins);
        PlayerPrefs.SetInt("rateUs", _rateUs);
        PlayerPrefs.SetInt("ads", _ads);
        PlayerPrefs.Save();
    }

    public void Reset()
    {
        // DeleteAll also clears keys other scripts own, such as the consent flag "IsFirsttime";
        // Load then restores the in-memory defaults.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        Load();
    }
    public int Paint5
    {
        get { return _paint5; }
        // Every setter saves at once, so assigning three properties writes all keys three times.
        set
        {
            _paint5 = value;
            Save();
        }
    }
    public int Paint4
    {
        get { return _paint4; }
        set
        {
            _paint4 = value;
            Save();
        }
    }
    public int Paint3
    {
        get { return _paint3; }
        set
        {
            _paint3 = value;
            Save();
        }
    }
    public int Paint2
    {
        get { return _paint2; }
        set
        {
            _paint2 = value;
            Save();
        }
    }

    public int Vinyl5
    {
        get { return _vinyl5; }
        set
        {
            _vinyl5 = value;
            Save();
        }
    }
    public int Vinyl4
    {
        get { return _vinyl4; }
        set
        {
            _vinyl4 = value;
            Save();
        }
    }
    public int Vinyl3
    {
        get { return _vinyl3; }
        set
        {
            _vinyl3 = value;
            Save();
        }
    }
    public int Vinyl2
    {
        get { return _vinyl2; }
        set
        {
            _vinyl2 = value;
            Save();
        }
    }


    /// <summary>
    /// GameManager uses this as a 1-based index, so level 1 selects Levels[0].
    /// </summary>
    private int _level = 1;
    private int _rateUs = 1;
    public int Level
    {
        get { return _level; }
        set
        {
            _level = value;
            Save();
        }
    }

    public int Coins
    {
        get { return _coins; }
        set
        {
            _coins = value;
            Save();
        }
    }
    public int RateUs
    {
        get { return _rateUs; }
        set
        {
            _rateUs = value;
            Save();
        }
    }
    public int isRate
    {
        get { return _isRate; }
        set
        {
            _isRate = value;
            Save();
        }
    }
    public int RemoveAds
    {
        get { return _ads; }
        set
        {
            _ads = value;
            Save();
        }
    }
}
