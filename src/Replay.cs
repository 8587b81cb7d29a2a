/*
 * Records the cars' positions during play and, after a goal, plays the last seconds back through
 * the replay camera. The match stays frozen while isReplay is set; when the replay ends or is
 * skipped, the match restarts from kick-off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps a rolling buffer of car snapshots taken every tenth of a second. StartReplay plays a copy
/// of the buffer back in real time, and StopReplay then hands control back to the match. Recording
/// pauses while a replay runs, so the playback is never recorded.
/// </summary>
public class Replay : Singleton<Replay>
{
    public const float RECORD_INTERVAL = 0.1f;
    public const float REPLAY_LENGTH = 3f;

    internal bool isReplay;
    private bool isRecording;
    private float nextRecordTime;
    private List<CarRecord_final> records = new List<CarRecord_final>();

    public void Init(GameType gameType)
    {
        records.Clear();
        isRecording = true;
    }

    void Update()
    {
        if (!isRecording || isReplay || Time.time < nextRecordTime)
        {
            return;
        }
        nextRecordTime = Time.time + RECORD_INTERVAL;
        CarManager carManager = Singleton<CarManager>.Instance;
        Record(carManager.redTeam, 0);
        Record(carManager.blueTeam, 10);
        // Snapshots are appended in time order, so trimming from the front keeps only the last
        // three seconds, about thirty per car.
        while (records.Count > 0 && records[0].time < Time.time - REPLAY_LENGTH)
        {
            records.RemoveAt(0);
        }
    }

    // Car ids follow CarManager.GetCar: red k is k, blue k is 10 + k.
    private void Record(Transform[] team, int firstId)
    {
        for (int k = 0; k < team.Length; k++)
        {
            CarRecord_final record = new CarRecord_final();
            record.time = Time.time;
            record.carId = firstId + k;
            record.position = team[k].position;
            record.rotation = team[k].rotation;
            records.Add(record);
        }
    }

    public void StartReplay()
    {
        isReplay = true;
        GameManager.instance.gameWin.ShowReplayView();
        Singleton<CameraManager>.Instance.SetReplayCamera(Singleton<EventManager>.Instance.eventData.goalData.ballPos);
        StartCoroutine(PlaySeq());
    }

    IEnumerator PlaySeq()
    {
        List<CarRecord_final> playing = new List<CarRecord_final>(records);
        // Times are measured from the oldest snapshot: one taken at firstTime plus 1.2 s is
        // applied once 1.2 s have passed since the replay began.
        float firstTime = playing.Count > 0 ? playing[0].time : 0f;
        float startTime = Time.time;
        int i = 0;
        while (i < playing.Count)
        {
            // Every snapshot now due is applied in the same frame, so the cars of one sample move
            // together.
            while (i < playing.Count && playing[i].time - firstTime <= Time.time - startTime)
            {
                StartCoroutine(playing[i].Apply());
                i++;
            }
            yield return null;
        }
        yield return Yielder.GetWaitForSeconds(RECORD_INTERVAL);
        StopReplay();
    }

    public void StopReplay()
    {
        // A second call, once the replay has ended, returns here, so the match restarts only once.
        if (!isReplay)
        {
            return;
        }
        // Stops PlaySeq and every Apply started on this component, so no old snapshot moves a car
        // after the restart.
        StopAllCoroutines();
        isReplay = false;
        CarManager carManager = Singleton<CarManager>.Instance;
        ClearRecords(carManager.redTeamC);
        ClearRecords(carManager.blueTeamC);
        // Empties the buffer so the next replay holds only play from after this restart.
        records.Clear();
        Singleton<CameraManager>.Instance.StopReplayCamera();
        GameManager.instance.gameWin.StopReplayView();
        GameManager.instance.Restart();
    }

    private void ClearRecords(CarBase[] cars)
    {
        for (int k = 0; k < cars.Length; k++)
        {
            cars[k].currentRecord = null;
            cars[k].lastRecord = null;
        }
    }
}
