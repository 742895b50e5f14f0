/*
 * Stand-in for the Google Analytics plug-in's component (not the plug-in itself): only the members
 * that src/ calls. Nothing is sent; each call prints a line.
 */
using System;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public void StartSession() { Console.WriteLine("Analytics: session started"); }

    public void LogScreen(string title) { Console.WriteLine("Analytics: screen " + title); }
}
