/*
 * Holds a date as week number, Unix time and day of year, marked Serializable so its public fields
 * can be serialized.
 */
using System;
using UnityEngine;

[Serializable]
public class DateData
{
    public int week_number;
    public int unixtime;
    public int day_of_year;
}
