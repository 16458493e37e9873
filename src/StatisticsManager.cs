/*
 * Keeps persistent statistics in PlayerPrefs under names listed in the inspector: counters in
 * incrementalStatistics and best-value records in VernioStatistics. The first instance to wake
 * becomes the static Instance. increaseValueByOne_Int adds one to a listed counter. The
 * checkIfIsBetter methods store a score only when it exceeds the saved value. Each method prints a
 * warning for a name not in its list and writes nothing for it.
 */
using UnityEngine;

public class StatisticsManager : MonoBehaviour {

    private static StatisticsManager instance;

    [SerializeField]
    string[] incrementalStatistics;
    [SerializeField]
    string[] VernioStatistics;

    public string[] HallOfFameRecordNames;




    /// <summary>
    /// Null until the first instance's Awake runs.
    /// </summary>
    public static StatisticsManager Instance
    {
        get { return instance;  }
    }

    void Awake()
    {
        // The first object is the instance; a later one is destroyed while it exists.
        if (instance == null)
            instance = this;
        else
            Destroy(this.gameObject);

    }



    /**
     * Increments Value of the string in PlayerPrefs
     */
    public void increaseValueByOne_Int(string recordName)
    {
        bool found = false;

        // The loop does not stop at a match, so a name listed twice is incremented twice.
        foreach(string s in incrementalStatistics)
        {
            if (s == recordName)
            {
                int i = PlayerPrefs.GetInt(recordName, 0);
                i++;
                PlayerPrefs.SetInt(recordName, i);
                found = true;
            }
        }
        if(!found)
            print("We did not found record whit name _" + recordName + "_. Are you sure you  spelled it right. Check it from Statistic Manager.");
        
    }

    public void checkIfIsBetter_Int(string name, int score)
    {
        bool found = false;
        
        foreach(string s in  VernioStatistics)
        {
            if(s == name)
            {
                found = true;
                // An unset key reads as 0, so a first score of 0 or less is not stored.
                int currentBest = PlayerPrefs.GetInt(name);
                if(currentBest < score)
                {
                    PlayerPrefs.SetInt(name,score);
                }
            }
        }
        if(!found)
                print("We did not found record whit name _" + name + "_. Are you sure you  spelled it right. Check it from Statistic Manager.");
    }

    public void checkIfIsBetter_Float(string name, float score)
    {
        bool found = false;


        foreach (string s in VernioStatistics)
        {
            
            if (s == name)
            {
                found = true;

                // As with the int version, an unset key reads as 0, so only a score above 0 is
                // stored first.
                float currentBest = PlayerPrefs.GetFloat(name);
                if (currentBest < score)
                {
                    PlayerPrefs.SetFloat(name, score);
                }
            }
        }
        if (!found)
            print("We did not found record whit name _" + name + "_. Are you sure you  spelled it right. Check it from Statistic Manager.");

    }
}
