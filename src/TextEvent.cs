/*
 * A ScriptableObject that holds a named list of dialogue entries, with a context-menu command that
 * writes them all as one text file in the project's data folder.
 */
using System.IO;
using UnityEngine;

public class TextEvent : ScriptableObject {

    public string event_name;
    public bool text_log = false;
    
    public System.Collections.Generic.List<TextParameter> parameters = new System.Collections.Generic.List<TextParameter>();

    //텍스트 로그를 남기는 함수
    [ContextMenu("TextExport")]
    public void TextExport()
    {
        // Passing false overwrites any existing file with the same event name.
        StreamWriter file = new StreamWriter(Application.dataPath + "/" + event_name + ".txt", false);
        string _text = string.Empty;
        for (int i = 0; i < parameters.Count; i ++) {
            // Entries with the Default character add four blank lines in place of a speaker and
            // line.
            if(parameters[i].character == Character.Default) {
                _text += "\n\n\n\n";
            }
            else {
                _text += parameters[i].character.ToString() + ":\n" + parameters[i].text + "\n\n";
            }
        }
        file.WriteLine(_text);
        file.Flush();
        file.Close();
    }
}
