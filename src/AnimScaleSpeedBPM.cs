/*
 * Plays the named animation clip in a loop at a speed proportional to an incoming BPM string, then
 * passes the same string on through the static onBPMChanged. Awake sends the "-1" value into
 * OnDataChanged and then starts accessory setup, which sends it again, so the clip runs at
 * reference speed before real data arrives. A disconnect runs the setup again.
 */
using System;
using UnityEngine;

public class AnimScaleSpeedBPM : MonoBehaviour
{
    public static Action<string> onBPMChanged;

    public float referenceBPM = 112.5f;

    public string animClip = "beatNew";

    private void Awake()
    {
        SendMessage("OnDataChanged", "-1");
        ConnectAccessory();
    }

    private void ConnectAccessory()
    {
        Debug.Log("Connect Accessory");

        API.SetUpAccessory(gameObject.name);
        API.StartScan(string.Empty);
    }

    public void OnDataChanged(string data)
    {
        Debug.Log("OnDataChanged: " + data);

        // float.Parse throws on text that is not a number, so the animation update and broadcast
        // below do not run for such input.
        var bpm = float.Parse(data);

        if (bpm < 0)
        {
            bpm = referenceBPM;
        }

        // Example: 225 BPM gives 225 / 112.5 = 2.0, twice the clip's normal speed; any negative
        // value, such as the "-1" sent at startup, falls back to referenceBPM and speed 1.
        float speed = bpm / referenceBPM;

        animation[animClip].normalizedSpeed = 1f;
        animation[animClip].speed = speed;
        animation[animClip].enabled = true;
        animation[animClip].wrapMode = WrapMode.Loop;
        animation.Play(animClip);

        if (onBPMChanged != null) {
            onBPMChanged(data);
        }
    }

    private void OnAccessoryConnected(string data)
    {
        Debug.Log("OnAccessoryConnected");
    }

    private void OnAccessoryDisconnected(string data)
    {
        Debug.Log("OnAccessoryDisconnected");
        ConnectAccessory();
    }

    private static class API
    {
        public static void SetUpAccessory(string messageDestination)
        {
            GameObject.Find(messageDestination).SendMessage("OnDataChanged", "-1");
        }

        public static void StartScan(string nonEmptyIsSimulator)
        {
		}
    }
}
