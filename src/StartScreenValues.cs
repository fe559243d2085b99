/*
 * Keeps the last Awakened instance in a static field and copies a given announcement into
 * AnnouncementText.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartScreenValues : MonoBehaviour
{
    public static StartScreenValues Instance;

    public Text AnnouncementText;

    void Awake()
    {
        Instance = this;
    }

    public void GetAnnouncements(string announcement)
    {
        AnnouncementText.text = announcement;
    }
}
