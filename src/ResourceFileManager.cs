/*
 * Keeps a set of downloadable resource files in step with a server list, using a per-frame phase
 * machine that requests lists, compares them with a local log, downloads and unzips the outdated
 * files, then notifies a scene object. Init chooses the log file and starts two coroutines.
 * UpdateFiles advances the phase each frame. UpdateTransrate samples the transfer rate through the
 * shared dlFileInfo and pauses for the unzip time reported by unzipTimeWatcher. Network replies
 * arrive in receiveData, which moves the phase on, so UpdateFiles mostly waits while a request is
 * outstanding. In Resource mode the server supplies a full list, while any other mode fetches a
 * single file described by net_param.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;
using System.Collections.Generic;

public class ResourceFileManager : MonoBehaviour
{
    /// <summary>
    /// Resource (0) updates the full resource list, while every other value selects one ending file
    /// and gives it its own log file.
    /// </summary>
    public enum Mode
    {
        Resource = 0,
        Ending11,
        Ending12,
        Ending13,
        Ending14,
        Ending21,
        Ending22,
        Ending23,
        Ending24,
        Ending31,
        Ending32,
        Ending33,
        Ending34
    };

    /// <summary>
    /// Phases run in UpdateFiles; the two Getting phases only wait until receiveData changes the
    /// phase.
    /// </summary>
    private enum Phase
    {
        Entry,
        GettingSimpleFileList,
        ComparingFiles,
        StartingDownloads,
        GettingDetailedFileList,
        DownloadingAndExtractingFiles,
        Error,
        FileSizeError,
    }

    //-------------------------------------------
    // Intents
    //-------------------------------------------
    public void Init(csGameManager GM, GameObject gameObject, string device, string app_version, Mode mode, string[] net_param)
    {
        // Mode and net_param must be set before the shared Init runs, because that Init names the
        // log file from mode and immediately starts the coroutines that read both.
        this.net_param = net_param;
        this.mode = mode;
        Init(GM, gameObject, device, app_version);
    }

    public void Init(csGameManager GM, GameObject gameObject, string device, string app_version)
    {
        strCurrentStatus = "Initialing...";
        dlFileInfo.Init();
        this.GM = GM;
        _gameObject = gameObject;

		// A device code of "P" ends up sent to the server as "I"; any other code is passed on
		// unchanged.
		if (device.Equals("P")) {
			this.device = "A"; // 테스트 기기
			Debug.LogWarning ("THIS DEVICE TYPE IS TEST TYPE");
			Debug.LogWarning ("ONLY IOS");
			this.device = "I"; // 테스트 기기
		} else {
			this.device = device;
		}

        this.app_version = app_version;
        // Resource mode uses "Resource.log"; other modes use the enum name, so Ending23 reads and
        // writes "Ending23.log" in the documents folder.
        if (mode == 0)
            resourceLogFileNameStr = ResourcesLoadFromLocal.pathForDocumentsFile("Resource.log");
        else
            resourceLogFileNameStr = ResourcesLoadFromLocal.pathForDocumentsFile(mode + ".log");

        // Both coroutines run on this MonoBehaviour, so they stop if it is destroyed or its
        // GameObject is deactivated.
        StartCoroutine(UpdateFiles());
        StartCoroutine(UpdateTransrate());
    }

    /// <summary>
    /// Must be set before updating ends, otherwise moveNextScene sends nothing.
    /// </summary>
    public void setFunctionName(string str)
    {
        _functionsName = str;
    }

    private void Update()
    {
    }

    public static int TRANSRATE_INTERVAL = 5;
    /// <summary>
    /// Loops forever. Each cycle updates the rate over TRANSRATE_INTERVAL seconds, waits that long,
    /// then also waits out any unzip time recorded in the meantime, so unzipping is skipped before
    /// the next sample. For example, 3 seconds of unzipping adds a 3-second wait.
    /// </summary>
    private IEnumerator UpdateTransrate()
    {
        while (true)
        {
            double rate = dlFileInfo.UpdateTransferRate(TRANSRATE_INTERVAL);
            yield return new WaitForSeconds(TRANSRATE_INTERVAL);
            // Seconds is read and reset before the wait, so an unzip that finishes during the wait
            // is caught on the next pass of this inner loop.
            while (unzipTimeWatcher.Seconds != 0)
            {
                float sec = unzipTimeWatcher.Seconds;
                unzipTimeWatcher.InitializeSeconds();
                yield return new WaitForSeconds(sec);
            }
        }
    }

    /// <summary>
    /// Shared by UpdateFiles, which feeds it counts and sizes, by UpdateTransrate, and by the
    /// public getters below.
    /// </summary>
    ResourceDLFileInfo dlFileInfo = new ResourceDLFileInfo();
    /// <summary>
    /// Collects the seconds spent unzipping, reported by the ResourceFile events hooked in
    /// UpdateFiles.
    /// </summary>
    ResourceTimeWatcher unzipTimeWatcher = new ResourceTimeWatcher();


    /// <summary>
    /// These getters only forward dlFileInfo values, which UpdateFiles refreshes once per frame
    /// while files download.
    /// </summary>
    public float FCurrentProgress()
    {
        return dlFileInfo.FCurrentProgress;
    }
    public float FTotalProgress()
    {
        return dlFileInfo.FTotalProgress();
    }
    public int IDownloadCnt()
    {
        return dlFileInfo.IDownloadCnt;
    }
    public int IDownloadFinishCnt()
    {
        return dlFileInfo.IDownloadFinishCnt;
    }
    public double IDownloadFinishSize()
    {
        return dlFileInfo.IDownloadFinishSize;
    }
    public double IDownloadTotalSize()
    {
        return dlFileInfo.IDownloadTotalSize;
    }
    public int UpdateTransferRateCnt()
    {
        return dlFileInfo.UpdateTransferRateCnt;
    }
    public double GetTransferRatePerSec()
    {
        return dlFileInfo.GetTransferRatePerSec();
    }
    public double GetResidualByteCount()
    {
        return dlFileInfo.GetResidualByteCount();
    }
    public double GetNecessaryTime()
    {
        return dlFileInfo.GetNecessaryTime();
    }

    //-------------------------------------------
    // Update Files
    //-------------------------------------------
    public String StrCurrentStatus
    {
        get { return strCurrentStatus; }
    }

    /// <summary>
    /// Runs one phase step per frame until stop is set. Finishing and Error both end the loop and
    /// then call moveNextScene, while FileSizeError keeps the loop idling.
    /// </summary>
    private IEnumerator UpdateFiles()
    {
        bool stop = false;
        while (!stop)
        {
            switch (phase)
            {
                case Phase.Entry:
                    strCurrentStatus = "Requesting file List ...";
                    phase = Phase.GettingSimpleFileList;
                    phaseAfterCallback = Phase.ComparingFiles;
                    // The local list is loaded before any comparison. Resource mode then waits for
                    // the server in GettingSimpleFileList, while other modes go straight to
                    // comparing.
                    this.loadResourceListFromLogFile();
                    if (mode == 0)
                        this.getResourceListFromServer();
                    else
                        phase = Phase.ComparingFiles;
                    break;

                case Phase.GettingSimpleFileList:
                    // Do nothing. Waiting for server to respond.
                    strCurrentStatus = "Requesting file info list ...";
                    break;

                case Phase.ComparingFiles:
                    strCurrentStatus = "Comparing files ...";
                    phase = Phase.GettingDetailedFileList;
                    phaseAfterCallback = Phase.StartingDownloads;
                    // Resource mode builds a semicolon list of outdated names. "FileSizeError"
                    // parks the loop. An empty list means everything is current, so the loop ends
                    // without downloading or rewriting the log.
                    if (mode == 0)
                    {
                        String res_names = compareResourcesLists();
                        
                        if (res_names.Equals("FileSizeError"))
                            phase = Phase.FileSizeError;
                        else
                        {
                            if (res_names != string.Empty)
                            {
                                getResourceFileInfo(res_names);
                            }
                            else
                                stop = true;
                        }
                    }
                    else
                    {
                        // Other modes ask for the single file described by net_param, and the
                        // reply is handled under GettingDetailedFileList.
                        getEndingVoiceListFromServer();
                    }
                    break;

                case Phase.GettingDetailedFileList:
                    strCurrentStatus = "Getting detailed file list ...";
                    break;

                case Phase.StartingDownloads:
                    strCurrentStatus = "Start Downloads ...";
                    phase = Phase.DownloadingAndExtractingFiles;
                    // Starts the first outdated file. Downloads run one at a time, and the next
                    // one starts in DownloadingAndExtractingFiles once none is in progress.
                    startSingleDownload();

                    // Counts the files whose status ranks at or below UpToDate and sums their
                    // sizes as the progress totals.
                    int cnt = 0;
                    double fileSize = 0;
                    foreach (GameObject serverResourceFileAGO in resourceFilesOnServerAsGameObject)
                    {
                        ResourceFile serverResourceFile = (ResourceFile)serverResourceFileAGO.GetComponent(typeof(ResourceFile));
                        int s = (int)serverResourceFile.Status;
                        if (s <= (int)ResourceFile.ResourceStatus.UpToDate)
                        {
                            ++cnt;
                            fileSize += serverResourceFile.FileSize;
                        }
                    }
                    dlFileInfo.SetFileInfo(cnt, fileSize);
                    break;

                // Runs every frame. It rescans all files to hook unzip timing, start at most one
                // unzip, update the status text and totals, and decide whether to start the next
                // download or finish.
                case Phase.DownloadingAndExtractingFiles:
                    bool fileUnzipping = false;
                    ResourceFile.ResourceStatus worstCaseStatus = ResourceFile.ResourceStatus.UpToDate;

                    bool isFileDownloadCompleted = true;
                    bool isAllFileDownloadCompleted = true;

                    int curCnt = 0;
                    float curSize = 0f;
                    double dlFinishSize = 0;

                    foreach (GameObject serverResourceFileAGO in resourceFilesOnServerAsGameObject)
                    {
                        ResourceFile serverResourceFile = (ResourceFile)serverResourceFileAGO.GetComponent(typeof(ResourceFile));

                        // A handler is added only when the event has none, so repeating this scan
                        // every frame does not stack handlers.
                        if (serverResourceFile.isEvStartUnzipNull())
                        {
                            serverResourceFile.evStartUnzip += () =>
                            {
                                unzipTimeWatcher.StartWatch();
                            };
                        }
                        if (serverResourceFile.isEvFinishUnzipNull())
                        {
                            serverResourceFile.evFinishUnzip += () =>
                            {
                                unzipTimeWatcher.EndWatch();
                                unzipTimeWatcher.Seconds += unzipTimeWatcher.GetElapsedTime();
                            };
                        }

                        // Files are scanned in list order. Once a file is unzipping or has just
                        // been started, later AwaitingUnzip files wait for a later frame.
                        if (serverResourceFile.Status == ResourceFile.ResourceStatus.Unzipping)
                        {
                            // Only go on to the next file to extract 
                            // if another file isn't beeing extracted.
                            fileUnzipping = true;
                        }
                        else if ((serverResourceFile.Status == ResourceFile.ResourceStatus.AwaitingUnzip)
                                 && (!fileUnzipping))
                        {
                            serverResourceFile.StartUnzip();
                            fileUnzipping = true;
                        }


                        // If several files report Downloading, the last one in the list sets the
                        // current progress and size.
                        if (serverResourceFile.Status == ResourceFile.ResourceStatus.Downloading)
                        {
                            strCurrentStatus = serverResourceFile.Res_name + " download ... " + serverResourceFile.Progress().ToString("00.0%");
                            dlFileInfo.FCurrentProgress = serverResourceFile.Progress();
                            curSize = serverResourceFile.FinishDownloadSize();
                        }
                        else if (serverResourceFile.Status == ResourceFile.ResourceStatus.Unzipping ||
                                 serverResourceFile.Status == ResourceFile.ResourceStatus.AwaitingUnzip)
                        {
                            strCurrentStatus = serverResourceFile.Res_name + " unzipping";
                        }

                        // worstCaseStatus keeps the lowest-ranked status seen, and the updater
                        // finishes only when that status is UpToDate.
                        if (serverResourceFile.Status < worstCaseStatus)
                        {
                            worstCaseStatus = serverResourceFile.Status;
                        }

                        int s = (int)serverResourceFile.Status;
                        // A status strictly between OutOfDate and UpToDate counts as in progress
                        // and blocks the start of another download.
                        if (s < (int)ResourceFile.ResourceStatus.UpToDate && s > (int)ResourceFile.ResourceStatus.OutOfDate)
                        {
                            isFileDownloadCompleted = false;
                        }

                        // curCnt counts every file not yet UpToDate, including files still waiting
                        // to download.
                        if(s < (int)ResourceFile.ResourceStatus.UpToDate)
                        {
                            isAllFileDownloadCompleted = false;
                            ++curCnt;
                        }
                        // Files ranked after Downloading, up to and including UpToDate, count
                        // toward the downloaded bytes.
                        if (s > (int)ResourceFile.ResourceStatus.Downloading &&
                            s <= (int)ResourceFile.ResourceStatus.UpToDate)
                        {
                            dlFinishSize += serverResourceFile.FileSize;
                        }
                    }

                    dlFileInfo.UpdateDownloadingTotalSize((float)dlFinishSize, curCnt, curSize);

                    // When nothing is in progress the next OutOfDate file starts; if none is left,
                    // startSingleDownload does nothing.
                    if (isFileDownloadCompleted)
                    {
                        startSingleDownload();
                    }

                    if (isAllFileDownloadCompleted)
                        worstCaseStatus = ResourceFile.ResourceStatus.UpToDate;
                    // The log is rewritten only here, from the server list, so the next run
                    // compares against these entries.
                    if (worstCaseStatus == ResourceFile.ResourceStatus.UpToDate)
                    {
                        strCurrentStatus = "Complete file downloads ...";
                        stop = true;
                        saveResourceListToLogFile();

                    }
                    break;

                // Error also ends the loop, so failures still reach moveNextScene.
                case Phase.Error:
                    stop = true;
                    break;
                // The loop stays here every frame; the popup shown by compareResourcesLists quits
                // the application when confirmed.
                case Phase.FileSizeError:
                    break;

            }

            if (!stop)
            {
                yield return null;
            }
        }

        moveNextScene();
    }

    private void moveNextScene()
    {
        // Sends the configured method name to the stored GameObject. If either is unset, updating
        // ends silently.
        if (_gameObject != null)
        {
            if(_functionsName != null)
                _gameObject.SendMessage(_functionsName);
        }
    }


    //
    //  REMOTE SERVER MESSAGES
    //
    private void getResourceListFromServer()
    {
        MyDebug.Log("getResourceListFromServer");
        // Parameters go as alternating name and value strings, and the reply comes back through
        // receiveData.
        string[] parameter = new string[] {
			"device", device,"app_version",app_version
        };

        GM.NetManager.SendPacket(parameter, csNetManager.Url_Type.ResourceLastVersion, _gameObject, receiveData);
    }

    private void getEndingVoiceListFromServer()
    {
        // net_param comes from the six-argument Init and is sent unchanged.
        GM.NetManager.SendPacket(net_param, csNetManager.Url_Type.ResourceLastVoice, _gameObject, receiveData);
    }

    private void getResourceFileInfo(String res_names)
    {
        // res_names is the semicolon-separated list built by compareResourcesLists, for example
        // "a;b".
        string[] parameter = new string[] {
			"device", device,"app_version",app_version,"res_names",res_names
        };
        GM.NetManager.SendPacket(parameter, csNetManager.Url_Type.ResourceLastFiles, _gameObject, receiveData);
    }



    /// <summary>
    /// Created once and shared by all instances; confirming the low-storage popup quits the
    /// application.
    /// </summary>
    private static csPopup.PopupActionOk yu;

    /// <summary>
    /// Network callback for all three requests. On a successful result it routes by the current
    /// phase rather than by type. A null or empty reply changes nothing and returns false, so
    /// UpdateFiles keeps waiting. It returns true after the simple list and after a non-Resource
    /// detailed reply, and false otherwise.
    /// </summary>
    private bool receiveData(csNetManager.Url_Type type, string jsonStr)
    {
        bool bFuncResult = false;
        if (jsonStr != null && !jsonStr.Equals(string.Empty))
        {
            JSONObject jso = new JSONObject(jsonStr);
            if (jsoUtil.jsoResultCheck(jso))
            {
                switch (phase)
                {
                    case Phase.GettingSimpleFileList:
                        // save resource simple file list
                        if (mode == 0)
                            extractResourceListData(jso);
                        // phaseAfterCallback was set to ComparingFiles in Entry.
                        phase = phaseAfterCallback;
                        bFuncResult = true;
                        break;

                    case Phase.GettingDetailedFileList:
                        // Set before the files are filled in, so UpdateFiles starts downloads on
                        // its next frame; the branch below can still replace it with Error.
                        phase = Phase.StartingDownloads;
                        if (mode == 0)
                        {
                            foreach (GameObject serverResourceFileAGO in resourceFilesOnServerAsGameObject)
                            {
                                ResourceFile serverResourceFile = (ResourceFile)serverResourceFileAGO.GetComponent(typeof(ResourceFile));

                                if (serverResourceFile.Status == ResourceFile.ResourceStatus.OutOfDate)
                                {
                                    // Only files that compareResourcesLists marked OutOfDate read
                                    // their download details from this reply.
                                    serverResourceFile.GetDownloadInfo(jso, serverResourceFile.Res_name);
                                }
                            }
                        }
                        else
                        {
                            // The reply describes one file, which is checked against the local log
                            // by name and version.
                            GameObject GO = new GameObject();
                            ResourceFile serverResourceFile = (ResourceFile)GO.AddComponent(typeof(ResourceFile));
                            serverResourceFile.Init(jso, false, resourceLogFileNameStr);

                            foreach (GameObject resourceFileAGO in resourceFilesOnClientAsGameObject)
                            {
                                ResourceFile clientResourceFile = (ResourceFile)resourceFileAGO.GetComponent(typeof(ResourceFile));

                                if (clientResourceFile.Res_name == serverResourceFile.Res_name &&
                                    clientResourceFile.Res_version == serverResourceFile.Res_version)
                                {
                                    // A match means the file is already present. Setting Error
                                    // ends the updater and moves on without downloading.
                                    serverResourceFile.Status = ResourceFile.ResourceStatus.UpToDate;
                                    // 이미 다운로드 해놓은 거잖아요.
                                    phase = Phase.Error;
                                    break;
                                }
                            }
                            // Only an unmatched file replaces the server list, as the single file
                            // to download.
                            if (serverResourceFile.Status == ResourceFile.ResourceStatus.Unknown)
                            {
                                serverResourceFile.Status = ResourceFile.ResourceStatus.OutOfDate;

                                resourceFilesOnServerAsGameObject = new List<GameObject>();
                                resourceFilesOnServerAsGameObject.Add(GO);
                            }
                            bFuncResult = true;
                        }

                        break;
                }

            }
            else
            {
                // A failed result check ends the updater for the version, voice and detailed file
                // list requests.
                switch(type)
                {
                    case csNetManager.Url_Type.ResourceLastVersion:
                        phase = Phase.Error;
                        break;
                    case csNetManager.Url_Type.ResourceLastVoice:
                        phase = Phase.Error;
                        break;
                    case csNetManager.Url_Type.ResourceLastFiles:
                        phase = Phase.Error;
                        break;
                    default:
                        break;
                }
            }
        }
        return bFuncResult;
    }

    //-------------------------------------------
    // Helper functions
    //-------------------------------------------
    private bool extractResourceListData(JSONObject jso)
    {
        // The server count decides how many entries are read, and each ResourceFile takes its own
        // entry by index i from the same reply.
        int numberOfFileUpdates = jsoUtil.jsoIntRead(jso, "res_data", "last_version_cnt");
        resourceFilesOnServerAsGameObject = new List<GameObject>(numberOfFileUpdates);

        // A zero or negative count leaves the list empty and sets Error.
        if (numberOfFileUpdates <= 0)
        {
            phase = Phase.Error;
        }
        else
        {
            GameObject serverResourceFile = null;
            // All created objects are parented under one "DownloadObj" object.
            GameObject grp = new GameObject();
            grp.name = "DownloadObj";
            for (int i = 0; i < numberOfFileUpdates; ++i)
            {
                serverResourceFile = new GameObject();
                serverResourceFile.transform.parent = grp.transform;
                ResourceFile resourceFile = (ResourceFile)serverResourceFile.AddComponent(typeof(ResourceFile));
                resourceFile.Init(jso, i, false, resourceLogFileNameStr);
                resourceFilesOnServerAsGameObject.Add(serverResourceFile);
            }
        }


        return true;
    }

    private bool extractEndingVoiceListData(JSONObject jso)
    {
 
        return true;
    }

    /// <summary>
    /// Rebuilds the client list from the log, one ResourceFile per line under a "FinishedObjs"
    /// object. A missing log leaves the list empty and returns false. The reader is closed in
    /// finally even if Init throws.
    /// </summary>
    private bool loadResourceListFromLogFile()
    {
        bool loadedResourceList = false;

        // Clear the current list of files.
        StreamReader streamReader = null;
        resourceFilesOnClientAsGameObject = new List<GameObject>();
        try
        {
            FileInfo resourceFileInfo = new FileInfo(resourceLogFileNameStr);
            if (resourceFileInfo.Exists)
            {
                streamReader = new StreamReader(resourceLogFileNameStr);

                string currentResourceFileLine = null;
                GameObject serverResourceFile = null;
                GameObject grp = new GameObject();
                grp.name = "FinishedObjs";
                while ((currentResourceFileLine = streamReader.ReadLine()) != null)
                {
                    serverResourceFile = new GameObject();
                    serverResourceFile.transform.parent = grp.transform;
                    ResourceFile resourceFile = (ResourceFile)serverResourceFile.AddComponent(typeof(ResourceFile));
                    resourceFile.Init(currentResourceFileLine, resourceLogFileNameStr);
                    resourceFilesOnClientAsGameObject.Add(serverResourceFile);
                }

                loadedResourceList = true;
            }
            // else the file doesn't exist.
        }
        finally
        {
            if (streamReader != null)
                streamReader.Close();
        }

        return loadedResourceList;
    }

    /// <summary>
    /// Marks each Unknown server file UpToDate when the log has the same name and version, and
    /// OutOfDate otherwise, then returns the outdated names joined by ';'. It returns
    /// "FileSizeError" instead when free storage is below 1.2 times their total size: a total of
    /// 1000 needs at least 1200 free.
    /// </summary>
    private string compareResourcesLists()
    {
        String neededResources = string.Empty;
        int download_file_size = 0;
        foreach (GameObject serverResourceFileAGO in resourceFilesOnServerAsGameObject)
        {
            ResourceFile serverResourceFile = (ResourceFile)serverResourceFileAGO.GetComponent(typeof(ResourceFile));

            if (serverResourceFile.Status == ResourceFile.ResourceStatus.Unknown)
            {
                foreach (GameObject clientResourceFileAGO in resourceFilesOnClientAsGameObject)
                {
                    ResourceFile clientResourceFile = (ResourceFile)clientResourceFileAGO.GetComponent(typeof(ResourceFile));
                    if (clientResourceFile.Res_name == serverResourceFile.Res_name &&
                        clientResourceFile.Res_version == serverResourceFile.Res_version)
                    {
                        // 파일 preload 되어있으면 OutOfDate 끔
                        serverResourceFile.Status = ResourceFile.ResourceStatus.UpToDate;
                        break;
                    }
                }
            }
            // A file still Unknown here has no local match, so it must be downloaded.
            if (serverResourceFile.Status == ResourceFile.ResourceStatus.Unknown)
            {
                download_file_size += serverResourceFile.FileSize;
                serverResourceFile.Status = ResourceFile.ResourceStatus.OutOfDate;
                neededResources += serverResourceFile.Res_name + ";";
            }
        }

        MyDebug.Log("download file_size : " + download_file_size);

        if (Extras.getFreeStorageSize() < download_file_size * 1.2)
        {
            string ep = string.Empty;
            string ef = string.Empty;
            string str = csGameManager.GetLoadingString("LD000001");
            if (yu == null)
            {
                yu = delegate(string key)
                {
                    Application.Quit();
                };
            }
            csPopup.showPopupOK(ep, ef, str, yu);
            return "FileSizeError";

        }

        // Drops the trailing separator, so "a;b;" becomes "a;b"; with no outdated files the result
        // is an empty string.
        neededResources = neededResources.TrimEnd(';');
        return neededResources;
    }

    /// <summary>
    /// Overwrites the log with one SaveString line per server file, the same lines that
    /// loadResourceListFromLogFile reads back through ResourceFile.Init.
    /// </summary>
    private bool saveResourceListToLogFile()
    {
        bool savedResourceList = false;

        StreamWriter streamWriter = null;
        try
        {
            streamWriter = new StreamWriter(resourceLogFileNameStr, false);
            foreach (GameObject resourceFileAGO in resourceFilesOnServerAsGameObject)
            {
                ResourceFile resourceFile = (ResourceFile)resourceFileAGO.GetComponent(typeof(ResourceFile));
                streamWriter.WriteLine(resourceFile.SaveString());
            }

            savedResourceList = true;
        }
        finally
        {
            if (streamWriter != null)
                streamWriter.Close();
        }

        return savedResourceList;
    }


    /// <summary>
    /// Starts only the first OutOfDate file in list order and reports whether one was started;
    /// before the server list exists it returns false.
    /// </summary>
    private bool startSingleDownload()
    {
        if (resourceFilesOnServerAsGameObject == null)
            return false;

        foreach (GameObject serverResourceFileAGO in resourceFilesOnServerAsGameObject)
        {
            ResourceFile serverResourceFile = (ResourceFile)serverResourceFileAGO.GetComponent(typeof(ResourceFile));
            if (serverResourceFile.Status == ResourceFile.ResourceStatus.OutOfDate)
            {
                serverResourceFile.StartDownload();
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Starts every OutOfDate file at once, unlike startSingleDownload.
    /// </summary>
    private void startDownloads()
    {
        foreach (GameObject serverResourceFileAGO in resourceFilesOnServerAsGameObject)
        {
            ResourceFile serverResourceFile = (ResourceFile)serverResourceFileAGO.GetComponent(typeof(ResourceFile));
            if (serverResourceFile.Status == ResourceFile.ResourceStatus.OutOfDate)
            {
                serverResourceFile.StartDownload();
            }
        }
    }

    /// <summary>
    /// Null until a list reply arrives; each entry is a GameObject holding a ResourceFile.
    /// </summary>
    private List<GameObject> resourceFilesOnServerAsGameObject;
    /// <summary>
    /// Entries read from the local log during Entry.
    /// </summary>
    private List<GameObject> resourceFilesOnClientAsGameObject;

    // private fields


    csGameManager GM;
    private GameObject _gameObject;
    private String _functionsName;

    private String device;
    private String app_version;

    private String resourceLogFileNameStr;
    /// <summary>
    /// Written by both UpdateFiles and receiveData; its default value is Entry.
    /// </summary>
    private Phase phase;
    private Phase phaseAfterCallback;

    private Mode mode;

    private string[] net_param;

    private String strCurrentStatus;
}
