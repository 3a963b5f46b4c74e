/*
 * Reads and writes INI values through the Windows kernel32 profile functions. The constructor
 * creates the folder under the user profile's Application data if needed and fixes the file path.
 * For example, application A and file s give %UserProfile%\Application data\A\s.ini.
 */
using System;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;

namespace EQMODTools.system
{
public class IniFile{
    /// <summary>
    /// It is public, so it can be repointed after construction; both methods use its current value.
    /// </summary>
    public string path;    
    /** Section Key Value */    
    [DllImport("kernel32")]
    private static extern long WritePrivateProfileString(
        string section, 
        string key, 
        string val, 
        string filePath);

    /** Section Key "" void size path */
    [DllImport("kernel32")]
    private static extern int GetPrivateProfileString(
        string section, 
        string key, 
        string def, 
        StringBuilder retVal, 
        int size, 
        string filePath);
        
    /** IniFile("ApplicationNamespace", "SettingsFileName") */
    public IniFile(string application, string file)                    
    {     
         // Create combined path manually:
        string AppPath = "%UserProfile%\\Application data\\" + application;       
            
        string iniPath = Environment.ExpandEnvironmentVariables(AppPath);
        
        // Always ensure directory exists:
        if(!Directory.Exists(iniPath))
        {
            Directory.CreateDirectory(iniPath);
        }
        
        path = iniPath + "\\" + file + ".ini";     
    }        
        
    /** Section Key Value */
    public void  IniWriteValue(string Section, string Key, string Value)                      
    { 
        WritePrivateProfileString(Section, Key, Value, this.path);
    }

    /** Section, Key */
    public string  IniReadValue(string Section, string Key)                      
    { 
        StringBuilder temp = new StringBuilder(255); 
        // Missing keys read as the empty default. The 255-character buffer includes the
        // terminator, so longer values come back cut to 254 characters.
        GetPrivateProfileString(Section, Key, "", temp, 255, this.path); 
        return temp.ToString();      
    }        
}
}
