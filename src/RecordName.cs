/*
 * Fills paired name and score texts from StatisticsManager's hall-of-fame names, reading each
 * score from PlayerPrefs under that name, with 0 if unset. Both public methods refresh every row.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecordName : MonoBehaviour {


    public Text[] recordNames;
    public Text[] recordScores;

	// Use this for initialization
	void Start () {

        UpdateRecords();
	}

    void UpdateRecords()
    {
        // recordScores and HallOfFameRecordNames must be at least as long as recordNames.
        for (int i = 0; i < recordNames.Length; i++)
        {
            recordNames[i].text = StatisticsManager.Instance.HallOfFameRecordNames[i];
            recordScores[i].text = PlayerPrefs.GetInt(StatisticsManager.Instance.HallOfFameRecordNames[i]).ToString();
        }
    }
    public void _UpdateFirstRecord()
    {

        UpdateRecords();

    }
    public void _UpdateCurrentRecord()
    {
        UpdateRecords();

    }

}
