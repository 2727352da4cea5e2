/*
 * Saves the shop's two purchase lists with BinaryFormatter, one file each under
 * Application.persistentDataPath, and saves a last-visit timestamp as plain text. The lists live
 * in static fields, so every SaveLoad instance reads and writes the same data. Each save writes
 * the whole current list, and each load replaces it. Loading accepts only the types SaveBinder
 * allows, and a SerializationException leaves the in-memory list as it was.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;
using UnityEngine;

public class SaveLoad 
{
    public static List<save_inforVKX> saveBuyVks = new List<save_inforVKX>();


    public static List<save_inforCharX> saveBuyChars = new List<save_inforCharX>();
    /// <summary>
    /// Called at the start of every list save and load, so the variable is already set in this
    /// process before any BinaryFormatter work begins.
    /// </summary>
    private static void SetEnvironmentVariables()

    {



        Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");



    }
    public void saveOpenVK()
    {
        SetEnvironmentVariables();

        string destination = Application.persistentDataPath + "/save_OpenVK.txt";

        // The old file is removed before a new one is created, so the file holds only the list as
        // it is now.
        if (File.Exists(destination))
        {
            File.Delete(destination);
        }





        // Now, to serialise.
        BinaryFormatter bf = new BinaryFormatter();

        FileStream file = File.Create(Application.persistentDataPath + "/save_OpenVK.txt");

        // Writes the whole static list, even when it is empty, so saving an empty list also
        // replaces earlier purchases on disk.
        bf.Serialize(file,saveBuyVks);

        file.Close();
    }


    public void loadOpenVK()
    { 
        SetEnvironmentVariables();

        string destination = Application.persistentDataPath + "/save_OpenVK.txt";

        // To load the file, we should try something similar:
        if (File.Exists(destination))
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new SaveBinder<save_inforVKX>();

            FileStream file = File.Open(Application.persistentDataPath + "/save_OpenVK.txt", FileMode.Open);

            try {
                // Puts a new list object in place of saveBuyVks, so anything added to the list
                // before this call is dropped.
                saveBuyVks = bf.Deserialize(file) as List<save_inforVKX>;
            } catch (SerializationException) {
                // a damaged save file is skipped: the shop keeps what it has
            }

            file.Close();
        }
    }
    public void saveOpenChar()
    {
        SetEnvironmentVariables();

        string destination = Application.persistentDataPath + "/save_OpenCHar.txt";

        if (File.Exists(destination))
        {
            File.Delete(destination);
        }




        // Now, to serialise.
        BinaryFormatter bf = new BinaryFormatter();

        FileStream file = File.Create(Application.persistentDataPath + "/save_OpenCHar.txt");

        bf.Serialize(file, saveBuyChars);

        file.Close();
    }


    public void loadOpenChar()
    {
        SetEnvironmentVariables();

        string destination = Application.persistentDataPath + "/save_OpenCHar.txt";

        // To load the file, we should try something similar:
        if (File.Exists(destination))
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new SaveBinder<save_inforCharX>();

            FileStream file = File.Open(Application.persistentDataPath + "/save_OpenCHar.txt", FileMode.Open);

            try {
                saveBuyChars = bf.Deserialize(file) as List<save_inforCharX>;
            } catch (SerializationException) {
                // a damaged save file is skipped: the shop keeps what it has
            }

            file.Close();
        }
    }

    public void saveDay()
    { 
        // StreamWriter overwrites the file, and the DateTime is written with its default ToString;
        // loadDay reads it back with DateTime.Parse.
        StreamWriter writer = new StreamWriter(Application.persistentDataPath + "/save_Day.txt");
        DateTime now = DateTime.Now;
        writer.Write(now);
        writer.Close();
    }



    public void loadDay()
    {
        string destination = Application.persistentDataPath + "/save_Day.txt";




        // Without the file, time_Day and hasFile keep their current values.
        if (File.Exists(destination))
        {
            StreamReader reader = new StreamReader(destination);
            string entireTxt = reader.ReadLine();

            if (!string.IsNullOrEmpty(entireTxt))
            {
                // Split using ',' separator
                string[] txt = entireTxt.Split(new char[] { ',' });


                Controll_Home.time_Day = DateTime.Parse(txt[0]);
                Controll_Home.hasFile = true;
            }

            reader.Close();

        }
    }
}

// The save files hold only the shop's own list, so no other type is created from them.
class SaveBinder<T> : SerializationBinder
{
    /// <summary>
    /// Matches on the type name alone and ignores assemblyName. Any name other than T or
    /// List&lt;T&gt; throws, and loadOpenVK and loadOpenChar catch that and skip the file.
    /// </summary>
    public override Type BindToType(string assemblyName, string typeName)
    {
        if (typeName == typeof(T).FullName) return typeof(T);
        if (typeName == typeof(List<T>).FullName) return typeof(List<T>);
        throw new SerializationException("not a save type: " + typeName);
    }
}

