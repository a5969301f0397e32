/*
 * Holds the fixed text shown in the about window.
 */
using UnityEngine;

public class AboutInfo : MonoBehaviour {

    public static string txt =
@"Version : 1.0.3

Publish Date : 2015.6.4.

Email : contact@example.com";
}
