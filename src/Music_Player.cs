/*
 * Scans device storage for MP3 files, adds a list row for each one, and plays a row's file through
 * _music_a when the row is tapped. Start picks the first existing folder from a fixed list of
 * roots. Show_Tracks starts the scan only once and waits one frame so the loader panel can show.
 * The ready flag is shared by the row taps, the close button and the info panel: it blocks them
 * while a track loads or while the info panel is open.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine.UI;

public class Music_Player : MonoBehaviour 
{
    public MENU menu;
    public Music_Switcher switcher;

    private DirectoryInfo dir_info;
    private FileInfo file_info;

    public AudioSource _music_a;
    public AudioSource _music_b;

    public GameObject track_prefab;

    public int track_count;

    public RectTransform content;

    private WWW current_track;

    public string folder_path;

    private bool ready;

    private bool loaded;
    private bool tracks_loaded;

    public int max_track_count;

    public Button close;
    public Button info_open;
    public Button info_close;

    public GameObject info_container;
    public GameObject loader_container;

    private string last_track_name;

    public RectTransform checker;

    int current_index;

    void Start()
    {
        ready = true;
        track_count = 0;
        loaded = false;
		folder_path = "/storage";

        // Each fallback runs only if the previous folder is missing; the last choice, "/mnt", is
        // taken without a check.
        dir_info = new DirectoryInfo(folder_path);

        if (!dir_info.Exists)
        {
			folder_path = "/storage/emulated/0";
			dir_info = new DirectoryInfo(folder_path);
        }
		
		if (!dir_info.Exists)
		{
			folder_path = "/mnt/sdcard";
			dir_info = new DirectoryInfo(folder_path);
		}
		
		if (!dir_info.Exists)
		{
			folder_path = "/mnt";
		}

        // Buttons_Events switches on the GameObject name, so these buttons must be named
        // "close_music", "info_open" and "info_close".
        close.onClick.AddListener(()=>{Buttons_Events(close.name);});
        info_open.onClick.AddListener(()=>{Buttons_Events(info_open.name);});
        info_close.onClick.AddListener(()=>{Buttons_Events(info_close.name);});
    }

    void Buttons_Events(string name)
    {
        switch (name)
        {
            case "close_music":
                // Closing is ignored while a track loads or while the info panel is open.
                if (ready)
                {
					menu.Close_Playlist();
                }
                break;

            case "info_close":
                ready = true;
                info_container.SetActive(false);
                break;

            case "info_open":
                if (ready)
                {
                    ready = false;
				info_container.SetActive(true);
				}
                break;
        }
    }

    public void Show_Tracks()
    {
        // loaded is never reset, so the scan runs at most once for the life of this component.
        if (!loaded)
        {
            loaded = true;

            loader_container.SetActive(true);

            StartCoroutine(Start_Search());
        }
    }

    /// <summary>
    /// Walks the tree depth first on the main thread, listing each folder's files before its
    /// subfolders. A folder it may not read is skipped and the walk goes on. loader_container is
    /// hidden at the end of every call, nested ones included.
    /// </summary>
    public void ProcessDirectory(string targetDirectory)
    {
		try
		{
			string[] fileEntries = Directory.GetFiles(targetDirectory);
			foreach(string fileName in fileEntries)
			{
	        	Get_Track(fileName);
			}
 
	        string[] subdirectoryEntries = Directory.GetDirectories(targetDirectory);
	        foreach(string subdirectory in subdirectoryEntries)
	        {
	            ProcessDirectory(subdirectory);
	        }
		}
		catch (System.UnauthorizedAccessException)
		{
		}

        loader_container.SetActive(false);
    }

    IEnumerator Start_Search()
    {
        // Waiting one frame lets the loader panel show before the scan blocks the frame, in pause too.
        yield return null;

        ProcessDirectory(folder_path);
    }

    void Set_Button_Event(string path, string _name, RectTransform rect)
    {
        if (ready)
        {
            StartCoroutine(Get_Data(path, _name));

            // E.g. a row at y -130 puts the checker at (345, -135), beside the row.
            checker.anchoredPosition = new Vector2(345f,rect.anchoredPosition.y - 5);
            // Moves the checker in its parent's child order to index track_count+1.
            checker.transform.SetSiblingIndex(track_count+1);
        }
    }
    IEnumerator Get_Data(string path, string _name)
    {
        current_track = new WWW("file:///" + path);

        loader_container.SetActive(true);
        // Input stays locked until the request finishes. ready is restored before the error check,
        // so a failed load unlocks the UI as well.
        ready = false;

        yield return current_track;

        ready = true;
        loader_container.SetActive(false);

        if (current_track.error != null) yield break;

        last_track_name = _name;


        // The clip is loaded as 2D and not streamed, and it replaces whatever _music_a was
        // playing.
        _music_a.clip = current_track.GetAudioClip(false, false);
        _music_a.loop = true;
        _music_a.Play();
    }

    void Get_Track(string path)
    {
        file_info = new FileInfo(path);
        
        // Only files of at least 1,000,000 bytes count. The extension test is a case-sensitive ==,
        // so ".MP3" is skipped.
        if (file_info.Length >= 1000000 &&
            file_info.Extension == ".mp3")
        {
        	GameObject obj = Instantiate(track_prefab) as GameObject;
            obj.transform.parent = transform;
        	
			Music_Track track = obj.GetComponent<Music_Track>();
			// index is the row's position in the list, and Music_Track uses it to place the row.
			track.index = track_count;
			
            track._name = file_info.Name;
            track._path = file_info.FullName;

            Button button = obj.GetComponent<Button>();

            // The lambda captures this row's track and reads its path, name and rect when the row
            // is clicked.
            button.onClick.AddListener(()=>{Set_Button_Event(track._path,track._name,track.rect);});

            track_count++;

            // The content grows 115 units per row, while Music_Track spaces rows 110 apart.
            content.sizeDelta += new Vector2(0,115);

            // _music_b is disabled as soon as any track is found.
            _music_b.enabled = false;

           
        }
    }
}
