/*
 * Serializes a SpecificSettings (id 12, name "My Settings") with JsonUtility, reads that JSON back
 * as the base SomeSettings and logs the id.
 */
using UnityEngine;

public class JsonInheritanceCheck : MonoBehaviour {
    public JsonInheritanceCheck() {}
    
    void Start () {
        SpecificSettings specificSettings = new SpecificSettings(12, "My Settings");
        string specificJson = JsonUtility.ToJson(specificSettings);
        // The JSON holds both id and name, but reading it into SomeSettings fills only id, so 12
        // is logged and name is dropped.
        SomeSettings someSettings = JsonUtility.FromJson<SomeSettings>(specificJson);
        Debug.Log(someSettings.id);
    }
}
[System.Serializable]
public class SomeSettings {
    public int id;
    public SomeSettings(int id) {
        this.id = id;
    }
}

[System.Serializable]
public class SpecificSettings : SomeSettings {
    public string name;
    public SpecificSettings(int id, string name) : base(id) {
        this.name = name;
    }
}
