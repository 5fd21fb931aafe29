/*
 * Tracks the progress and speed of a batch of resource downloads. The caller sets the file count
 * and total byte size with SetFileInfo, then keeps reporting byte counts through
 * UpdateDownloadingTotalSize, which adds each increase to a per-interval byte counter.
 * UpdateTransferRate closes each interval by folding that counter into a smoothed rate and
 * clearing it. The progress, remaining-bytes, bytes-per-second and time-left queries all read this
 * shared state.
 */
using System.Collections.Generic;
using UnityEngine;
using lib;
using ICSharpCode.SharpZipLib.Zip;
using PRIMITIVEARRAY_TAG = System.Collections.Generic.List<byte[]>;

public class ResourceDLFileInfo
{
    private float _fCurrentProgress;
    private int _iDownloadCnt;
    private int _iDownloadFinishCnt;
    private double _iDownloadTotalSize;
    private double _iDownloadFinishSize;
    private double _iDownloadingTotalSize;   
    private float _waitTime;
    private double _currentDataTransferRate;
    /// <summary>
    /// Smoothed bytes per interval. It is 0 until the first UpdateTransferRate call and is divided
    /// by _waitTime to get a per-second value.
    /// </summary>
    private double _dataTransferRate; 
    private int _updateTransferRateCnt;

    public ResourceDLFileInfo()
    {
    }

    /// <summary>
    /// Clears every counter and rate, but leaves _waitTime as the last UpdateTransferRate call set
    /// it.
    /// </summary>
    public void Init()
    {
        _fCurrentProgress = 0f;
        _iDownloadCnt = 0;
        _iDownloadFinishCnt = 0;
        _iDownloadTotalSize = 0d;
        _iDownloadFinishSize = 0d;
        _iDownloadingTotalSize = 0d;
        _currentDataTransferRate = 0d;
        _dataTransferRate = 0d;
        _updateTransferRateCnt = 0;
    }

    public float FCurrentProgress { get { return _fCurrentProgress; } set { _fCurrentProgress = value; } }
    public int IDownloadCnt { get { return _iDownloadCnt; } set { _iDownloadCnt = value; } }
    public int IDownloadFinishCnt { get { return _iDownloadFinishCnt; } set { _iDownloadFinishCnt = value; } }
    public double IDownloadFinishSize { get { return _iDownloadFinishSize; } set { _iDownloadFinishSize = value; } }
    public double IDownloadingTotalSize { get { return _iDownloadingTotalSize; } set { _iDownloadingTotalSize = value; } }
    public double IDownloadTotalSize { get { return _iDownloadTotalSize; } set { _iDownloadTotalSize = value; } }
    public double CurrentDataTransferRate { get { return _currentDataTransferRate; } set { _currentDataTransferRate = value; } }
    public double DataTransferRate { get { return _dataTransferRate; } }
    public int UpdateTransferRateCnt { get { return _updateTransferRateCnt; } }
    /// <summary>
    /// Blends the interval's bytes into an exponential average weighted 12% new and 88% old.
    /// Example: an old rate of 1000 and 2000 new bytes give 0.12*2000 + 0.88*1000 = 1120. While the
    /// average is 0 it is seeded straight from the new value.
    /// </summary>
    public double UpdateTransferRate(float waitTime)
    {
        if (_dataTransferRate == 0)
        {
            _dataTransferRate = _currentDataTransferRate;
        }
        else
        {
            _dataTransferRate = _currentDataTransferRate * 0.12 + _dataTransferRate * 0.88;
        }
        _waitTime = waitTime;
        // Clearing the counter starts the next interval, so UpdateDownloadingTotalSize accumulates
        // only bytes reported after this call.
        _currentDataTransferRate = 0;
        ++_updateTransferRateCnt;
        return _dataTransferRate;
    }

    public void SetFileInfo(int cnt, double totalSize)
    {
        _iDownloadCnt = cnt;
        _iDownloadTotalSize = totalSize;
    }

    /// <summary>
    /// curCnt counts the files not yet finished, so the finished count is total minus curCnt. Only
    /// the growth since the previous call is added to the interval counter. Example: a previous
    /// total of 500, with finSize 400 and curSize 300, gives 700 and adds 200.
    /// </summary>
    public void UpdateDownloadingTotalSize(float finSize, int curCnt, float curSize)
    {
        _iDownloadFinishSize = finSize;
        _iDownloadFinishCnt = _iDownloadCnt - curCnt;
        double backupData = _iDownloadingTotalSize;
        _iDownloadingTotalSize = _iDownloadFinishSize + curSize;
        _currentDataTransferRate += _iDownloadingTotalSize - backupData;
    }

    public float FTotalProgress()
    {
        float result = 0f;
        if (_iDownloadTotalSize != 0)
        {
            result = (float)(_iDownloadingTotalSize / _iDownloadTotalSize);
        }
        // The ratio is capped at 1, and a zero total size gives 0 instead of a division by zero.
        return (result > 1f) ? 1f : result;
    }

    public double GetTransferRatePerSec()
    {
        // A zero interval length falls back to the manager's interval and is stored. Example: 1120
        // bytes over a 0.5 s interval give 2240 bytes per second.
        if(_waitTime == 0f) {
            _waitTime = ResourceFileManager.TRANSRATE_INTERVAL;
        }
        return _dataTransferRate/ _waitTime;
    }

    public double GetResidualByteCount()
    {
        double resultData = _iDownloadTotalSize - _iDownloadingTotalSize;
        if(resultData < 0) {
            resultData = 0;
        }
        return resultData;
    }

    /// <summary>
    /// Gives the remaining bytes divided by the per-second rate, for example 10000 / 2000 = 5. A
    /// zero rate returns 0 rather than dividing.
    /// </summary>
    public double GetNecessaryTime()
    {
        double backupData = GetTransferRatePerSec();
        if(backupData == 0) {
            return 0;
        }
        double backupData2 = GetResidualByteCount();
        return GetResidualByteCount() / GetTransferRatePerSec();
    }
}
