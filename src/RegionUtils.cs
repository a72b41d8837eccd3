/*
 * Reads the device's default locale through JNI: each method calls java.util.Locale.getDefault and
 * then one getter on that object. Any exception during the lookup is caught and turned into the
 * string "Error", including when the Android Java classes are not available. Callers therefore
 * must compare against that value rather than expect a null.
 */
using UnityEngine;
using System;  // need to reference mscorlib

public class RegionUtils {
    public static string GetLanguage() {
        try {
            var jo = new AndroidJavaClass("java.util.Locale");
            var defaultLocale = jo.CallStatic<AndroidJavaObject>("getDefault");
            var language = defaultLocale.Call<string>("getLanguage");//zh #language code
            return language;
        } catch (Exception e) {
            return "Error";
        }
    }
    public static string GetISO3Language() {
        try {
            var jo = new AndroidJavaClass("java.util.Locale");
            var defaultLocale = jo.CallStatic<AndroidJavaObject>("getDefault");
            var language = defaultLocale.Call<string>("getISO3Language");//zho
            return language;
        } catch (Exception e) {
            return "Error";
        }
    }
    public static string GetISO3Country() {
        try {
            var jo = new AndroidJavaClass("java.util.Locale");
            var defaultLocale = jo.CallStatic<AndroidJavaObject>("getDefault");
            // Returns the three-letter country code from the same default locale.
            var country = defaultLocale.Call<string>("getISO3Country");
            return country;
        } catch (Exception e) {
            return "Error";
        }
    }
}
