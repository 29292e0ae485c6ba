/*
 * Stores ints, floats and strings in PlayerPrefs by key, each call overwriting any earlier value
 * under that key.
 */
using UnityEngine;

public class ZDBMgr : ZSingleton<ZDBMgr>
{
    public void SetInt(string name, int value)
    {
        PlayerPrefs.SetInt(name, value);
    }


    public void SetFloat(string name, float value)
    {
        PlayerPrefs.SetFloat(name, value);
    }


    public void SetString(string name, string value)
    {
        PlayerPrefs.SetString(name, value);
    }


}
