/*
 * Measures seconds between StartWatch and EndWatch using Unity's Time.time. Seconds is a separate
 * value that only outside code sets or clears.
 */
using System.Collections.Generic;
using UnityEngine;
using lib;
using ICSharpCode.SharpZipLib.Zip;
using PRIMITIVEARRAY_TAG = System.Collections.Generic.List<byte[]>;

public class ResourceTimeWatcher
{
    private const float kINVALID_TIME = -1.0f;
    private float _seconds;
    private float _startTime = kINVALID_TIME;
    private float _endTime = kINVALID_TIME;

    public ResourceTimeWatcher()
    {
    }

    public float Seconds { get { return _seconds; } set { _seconds = value; } }

    public void InitializeSeconds()
    {
        _seconds = 0.0f;
    }

    public float StartWatch()
    {
        _startTime = Time.time;
        return _startTime;
    }

    /// <summary>
    /// If StartWatch was never called, the start time is set to the end time, so the elapsed time
    /// is 0.
    /// </summary>
    public float EndWatch()
    {
        _endTime = Time.time;
        if (_startTime == kINVALID_TIME)
        {
            _startTime = _endTime;
        }
        return GetElapsedTime();
    }

    public float GetElapsedTime()
    {
        // An end time earlier than the start, such as after a restart without a new end, reports
        // 0.
        if (_endTime < _startTime) return 0;
        return _endTime - _startTime;
    }

}
