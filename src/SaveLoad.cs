/*
 * Keeps the list of saved games in memory and writes or reads it as one binary file in the working
 * directory. Save adds the current game and rewrites the whole file, so Load must run first for
 * earlier games to be kept. Load replaces the list and passes every type name in the file through
 * SavedGamesBinder.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public static class SaveLoad
{
    public static List<GameSaved> savedGames = new List<GameSaved>();
    #region "HERE"
    /// <summary>
    /// Each call appends, so saving the same game twice stores it twice.
    /// </summary>
    public static void Save() // SAVES
    {
        // Set current game so that knowing what current game to save
        savedGames.Add(GameSaved.current);

        BinaryFormatter bFormatter = new BinaryFormatter();
        FileStream saveFile = File.Create("savedGames.gd");
        bFormatter.Serialize(saveFile, savedGames);
        saveFile.Close();
    }

    public static bool Load() // LOAD TIME BABY
    {
        if (File.Exists("savedGames.gd"))
        {
            BinaryFormatter bFormatter = new BinaryFormatter();
            bFormatter.Binder = new SavedGamesBinder();
            // The file is closed even when Deserialize throws.
            using (FileStream saveFile = File.Open("savedGames.gd", FileMode.Open))
                savedGames = (List<GameSaved>)bFormatter.Deserialize(saveFile);
            return true;
        }
        else
            return false;
    }
    #endregion
}

// Only lets the save file name types the game itself stores
sealed class SavedGamesBinder : SerializationBinder
{
    public override System.Type BindToType(string assemblyName, string typeName)
    {
        // Type.GetType returns null for a name it cannot resolve, and that case is rejected like a
        // type that is not allowed.
        System.Type type = System.Type.GetType(typeName + ", " + assemblyName);
        if (type == null || !IsAllowed(type))
        {
            throw new SerializationException("Type not allowed in save file: " + typeName);
        }
        return type;
    }

    /// <summary>
    /// Arrays are judged by their element type, and a generic type passes only as a List&lt;&gt; of
    /// allowed arguments: List&lt;GameSaved&gt; passes, a Dictionary does not. Any other type must
    /// be primitive, an enum, string, decimal, DateTime, or from the same assembly as GameSaved.
    /// </summary>
    static bool IsAllowed(System.Type type)
    {
        if (type.IsArray)
        {
            return IsAllowed(type.GetElementType());
        }
        if (type.IsGenericType)
        {
            if (type.GetGenericTypeDefinition() != typeof(List<>))
            {
                return false;
            }
            foreach (System.Type argument in type.GetGenericArguments())
            {
                if (!IsAllowed(argument))
                {
                    return false;
                }
            }
            return true;
        }
        return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
            || type == typeof(System.DateTime) || type.Assembly == typeof(GameSaved).Assembly;
    }
}
