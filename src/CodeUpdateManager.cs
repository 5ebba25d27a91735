/*
 * Attaches MonoBehaviour components to GameObjects by short type name, looking each Type up in
 * typeList. typeList is a name-to-Type map, filled first from the loaded Assembly-CSharp and later
 * from logic DLL bytes that DllVersionController supplies. Callers go through bind, and until
 * BindCompsToGameObjects has run once, their requests are parked in dic and added in bulk when it
 * runs. Awake builds the map and binds right away. Update waits until DllVersionController reports
 * both DLLs ready, then loads them once, merges their types and drains the queue again.
 */
using System;
using UnityEngine;
using System.Reflection;
using System.Collections.Generic;
using LittleEmpire2.GameLogic;



/// <summary>
/// Code update manager. using DLL replace source, or replace Prefab to add component when source modified
/// </summary>
public class CodeUpdateManager : SingletonMonoBehavior<CodeUpdateManager>
{ 
    private const bool UseDllInsteadSourceCode = false;    
    /// <summary>
    /// Set after the one-time DLL load in Update so the load is not repeated; it stays false if
    /// LoadDll throws, so the load is tried again on the next frame.
    /// </summary>
    private bool loadDllDone = false;

    /// <summary>
    /// Becomes true on the first BindCompsToGameObjects call; before that, bind only queues.
    /// </summary>
    private bool completed = false;
    /// <summary>
    /// Queued binds keyed by the full typeName passed to bind; the same object queued twice is
    /// added to its list twice and gets AddComponent twice when drained.
    /// </summary>
    private Dictionary<string, List<GameObject>> dic = new Dictionary<string, List<GameObject>>();
    /// <summary>
    /// Maps a short type name to its Type; the first type registered under a name keeps it, so a
    /// DLL type never replaces a same-named Assembly-CSharp type.
    /// </summary>
    public Dictionary<string,Type> typeList;
    protected override void Awake()
    {
        base.Awake();

        if (!isExist)
        {
            // Runs only when the inherited isExist flag is false.
            TryUpdateNewCode();
        }   
    }

    public void TryUpdateNewCode(){
        // The map is built once; later calls only re-run the binding pass.
        if(typeList == null){
            typeList = new Dictionary<string, Type>();
            RuntimePlatform p = Application.platform;
            List<string> assemblyNames = new List<string>();
            assemblyNames.Add("Assembly-CSharp");
            AppDomain appDomain = AppDomain.CurrentDomain;
            Assembly[] assemblies = appDomain.GetAssemblies();
            int assemblyCount = assemblies.Length;
            Debug.Log("Assembly count is: "+ assemblyCount);
            for (int i = 0; i < assemblyCount; i++)
            {
                if (assemblyNames.Contains(assemblies[i].GetName().Name))
                {

                    Type[] exportedTypes = assemblies[i].GetExportedTypes();
                    int typeCount = exportedTypes.Length;
                    for (int j = 0; j < typeCount; j++)
                    {
                        // Types are keyed by Name without namespace, so when two types share a
                        // name only the first seen is kept; names starting with "XData" are left
                        // out.
                        if (!typeList.ContainsKey(exportedTypes[j].Name) && !exportedTypes[j].Name.StartsWith("XData"))
                        {
                            typeList.Add(exportedTypes[j].Name, exportedTypes[j]);
                        }
                    }
                }
            }
            Debug.Log("Debug code from local, and typeList size: "+typeList.Count);
            BindCompsToGameObjects();
        }else{
            BindCompsToGameObjects();
        }

    }

    /// <summary>
    /// Requires typeList to exist already, which TryUpdateNewCode ensures. Only the logic
    /// assembly's exported types are merged into the map; the engine assembly is loaded and its
    /// types are read only for the error log.
    /// </summary>
    private void LoadDll(byte[] battleEngineBytes,byte[] gameLogicBytes)
    {
        Assembly engineAssembly = Assembly.Load(battleEngineBytes);
        if (engineAssembly!=null) {
            UnityEngine.Debug.Log("Assembly is: "+engineAssembly.FullName + " | " + engineAssembly.GetReferencedAssemblies().Length);
        }

        Assembly localLogicassembly = Assembly.Load(gameLogicBytes);        
        if (localLogicassembly!=null){
            UnityEngine.Debug.Log("Assembly is: "+localLogicassembly.FullName + " | " + localLogicassembly.GetReferencedAssemblies().Length);
        }
        Type[] exportedEngineTypes= null;
        Type[] exportedLogicTypes = null;
        try
        {
            exportedEngineTypes = engineAssembly.GetExportedTypes();
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError("exception : " + e.ToString()+"|"+e.StackTrace);
        }
        try
        {
            exportedLogicTypes = localLogicassembly.GetExportedTypes();
        }

        catch (Exception e)
        {
            UnityEngine.Debug.LogError("exception : " + e.ToString()+"|"+e.StackTrace);
            // A ReflectionTypeLoadException still carries the types that did load, with null
            // entries for the ones that failed; any other exception leaves an empty list.
            exportedLogicTypes = (e is ReflectionTypeLoadException) ? ((ReflectionTypeLoadException)e).Types : new Type[0];
            if (exportedLogicTypes != null)
            {
                UnityEngine.Debug.LogWarning("alread load type size: " + exportedLogicTypes.Length);

            }
        }
        UnityEngine.Debug.Log("type size in LocalLogicassembly is: " + exportedLogicTypes.Length);

        foreach(Type type in exportedLogicTypes)
        {
            // Skips the null slots left by a partial type load.
            if (type == null || type.Name == null)
            {
                continue;
            } 
            
            if (!typeList.ContainsKey(type.Name))
                typeList.Add(type.Name, type);

        }
        return;
    }

    void Update()
    {
        

        // Polled every frame until DllVersionController has cached both DLL byte arrays.
        if(!loadDllDone && DllVersionController.Instance.AllDllReady())
        {
            LoadDll(DllVersionController.Instance.GetDllBytes(DllType.BattleEngine),DllVersionController.Instance.GetDllBytes(DllType.GameLogic));
            BindCompsToGameObjects();
            loadDllDone = true;
        }
	}

    private void BindCompsToGameObjects()
    {
        // Set before draining so that binds arriving from now on add their components directly.
        completed = true;
        NetworkReachability n = Application.internetReachability;

        if(AstarPath.active!=null) {
        }
        System.Text.RegularExpressions.RegexOptions op = System.Text.RegularExpressions.RegexOptions.IgnoreCase;
        if(dic.Count!=0){
            foreach (var key in dic.Keys)
            {
                foreach (var obj in dic[key])
                {
                    // The queued key is the full typeName, and dropping its first five characters
                    // gives the typeList key, e.g. "abcdeEnemy" looks up "Enemy"; a name missing
                    // from the map throws KeyNotFoundException.
                    obj.AddComponent(typeList[key.Substring(5)]);
                }
            }
            dic.Clear();
        }
    }

    public void bind(string typeName, GameObject obj)
    {
        if (!completed)
        {
            addBindTask(typeName, obj);
        }
        else
        {
            // Unlike the queued path, this one leaves an object that already has the component as
            // it is.
            if (obj.GetComponent(typeList[typeName.Substring(5)])==null)
            {
                obj.AddComponent(typeList[typeName.Substring(5)]);
            }
        }
    }

    private void addBindTask(string typeName, GameObject obj)
    {
        if(dic.ContainsKey(typeName)){
            dic[typeName].Add(obj);
        }else{
            List<GameObject> list = new List<GameObject>();
            list.Add(obj);
            dic.Add(typeName,list);
        }

    }
}
