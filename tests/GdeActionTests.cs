/*
 * Checks the GDE get-array actions, their custom variants that follow a field naming another item,
 * the bool-array setter and GDECrypto against a small data file that the constructor writes. Run
 * sets an action's inputs, enters it and turns stored Unity objects into names, so its results
 * compare by index with the Lists table.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using GameDataEditor;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using Xunit;

public class GdeActionTests : GameTest
{
    // Field name and the values it holds, in the order of the actions below; Unity objects by path.
    static readonly (string Field, object[] Values)[] Lists =
    {
        ("floats", new object[] { 1.5f, 2f }),
        ("ints", new object[] { 1, 2 }),
        ("strings", new object[] { "a", "b" }),
        ("vector2s", new object[] { new Vector2(1f, 2f) }),
        ("vector3s", new object[] { new Vector3(1f, 2f, 3f) }),
        ("gameObjects", new object[] { "Prefabs/Bush" }),
        ("materials", new object[] { "Materials/Leaf" }),
        ("textures", new object[] { "Textures/Leaf", "Textures/Bud" }),
        ("clips", new object[] { "Videos/Intro" }),
    };

    public GdeActionTests()
    {
        // Resources.Load<TextAsset>("test_data") finds this file through the pattern test_data.*.
        // Holder's link names Item, which has one list per row of Lists and no flags field.
        File.WriteAllText(Path.Combine(Application.dataPath, "Resources", "test_data.json"),
            "{ \"Holder\": { \"_gdeSchema\": \"Holder\", \"link\": \"Item\" }, \"Item\": { \"_gdeSchema\": \"Lists\", "
            + "\"floats\": [1.5, 2], \"ints\": [1, 2], \"strings\": [\"a\", \"b\"], \"vector2s\": [{ \"x\": 1, \"y\": 2 }], "
            + "\"vector3s\": [{ \"x\": 1, \"y\": 2, \"z\": 3 }], \"gameObjects\": [\"Prefabs/Bush\"], \"materials\": [\"Materials/Leaf\"], "
            + "\"textures\": [\"Textures/Leaf\", \"Textures/Bud\"], \"clips\": [\"Videos/Intro\"] } }");
        // Replaces the gde_data that GameTest's constructor loaded, so the tests here read only
        // this file.
        GDEDataManager.Init("test_data");
    }

    // Enters the action and gives what it stored, Unity objects by name.
    static object[] Run(GDEActionBase action, string item, string field, string customField = null)
    {
        action.ItemName = new FsmString { Value = item };
        action.FieldName = new FsmString { Value = field };
        FsmArray result = new FsmArray();
        // The action is typed as GDEActionBase, which does not expose StoreResult or CustomField,
        // so reflection sets them. A concrete action without such a public field makes GetField
        // give null, and the call then throws.
        action.GetType().GetField("StoreResult").SetValue(action, result);
        if (customField != null)
        {
            action.GetType().GetField("CustomField").SetValue(action, new FsmString { Value = customField });
        }
        Enter(action);
        // Resources.Load makes a new placeholder on each call, so objects are compared by the path
        // names they carry.
        return result.Values.Select(v => v is UnityEngine.Object o ? o.name : v).ToArray();
    }

    [Fact]
    public void GetArrayActionsReadEachElementTypeFromAnItem()
    {
        Func<GDEActionBase>[] actions =
        {
            () => new GDEGetFloatArray(), () => new GDEGetIntArray(), () => new GDEGetStringArray(),
            () => new GDEGetVector2Array(), () => new GDEGetVector3Array(), () => new GDEGetGameObjectArray(),
            () => new GDEGetMaterialArray(), () => new GDEGetTexture2DArray(), () => new GDEGetVideoClipArray(),
        };
        for (int i = 0; i < actions.Length; i++)
        {
            // Row i of Lists lines up with actions[i], so a new action needs its row at the same
            // index. Each call takes a fresh action, so no run sees state left by another.
            Assert.Equal(Lists[i].Values, Run(actions[i](), "Item", Lists[i].Field));
            // An unknown item must still finish, leaving StoreResult empty.
            Assert.Empty(Run(actions[i](), "NoSuchItem", Lists[i].Field));
        }
    }

    [Fact]
    public void GetCustomArrayActionsReadTheItemThatTheFieldNames()
    {
        Func<GDEActionBase>[] actions =
        {
            () => new GDEGetCustomFloatArray(), () => new GDEGetCustomIntArray(), () => new GDEGetCustomStringArray(),
            () => new GDEGetCustomVector2Array(), () => new GDEGetCustomVector3Array(), () => new GDEGetCustomGameObjectArray(),
            () => new GDEGetCustomMaterialArray(), () => new GDEGetCustomTexture2DArray(), () => new GDEGetCustomVideoClipArray(),
        };
        for (int i = 0; i < actions.Length; i++)
        {
            // Holder's link holds Item, so each custom action reads the field named by its
            // CustomField from Item and must match the same row.
            Assert.Equal(Lists[i].Values, Run(actions[i](), "Holder", "link", Lists[i].Field));
            Assert.Empty(Run(actions[i](), "NoSuchItem", "link", Lists[i].Field));
        }
    }

    [Fact]
    public void SetBoolArrayStoresTheBoolsAndTheyOutliveSaveToDisk()
    {
        FsmArray flags = new FsmArray();
        flags.SetArrayContents(new[] { true, false, true });
        Enter(new GDESetBoolArray { ItemName = new FsmString { Value = "Item" }, FieldName = new FsmString { Value = "flags" }, Variable = flags });

        GDEDataManager.Get("Item", out var data);
        Assert.Equal(new object[] { true, false, true }, ((IEnumerable)data["flags"]).Cast<object>());
        // test_data.json has no flags field. After SaveToDisk and a fresh Init, the second check
        // therefore passes only if the saved values are read back.
        GDEDataManager.SaveToDisk();
        GDEDataManager.Init("test_data");
        GDEDataManager.Get("Item", out data);
        Assert.Equal(new object[] { true, false, true }, ((IEnumerable)data["flags"]).Cast<object>());
    }

    [Fact]
    public void DecryptReturnsTheWholeTextAndNothingForAWrongPass()
    {
        string text = string.Concat(Enumerable.Range(0, 100).Select(i => "leaf " + (i % 10) + "...."));
        byte[] salt = Encoding.UTF8.GetBytes("tea-salt"), iv = new byte[16];
        byte[] cipher;
        using (Aes aes = Aes.Create())
        {
            // A 32-byte PBKDF2 key made with SHA1 and 1000 rounds gives AES-256; GDECrypto gets
            // the same pass, salt and IV.
            aes.Key = Rfc2898DeriveBytes.Pbkdf2("pass", salt, 1000, HashAlgorithmName.SHA1, 32);
            aes.IV = iv;
            cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(text), iv);
        }

        // Each piece, "leaf n....", is 10 characters, so 100 pieces give 1000 bytes. CBC pads
        // these to 1008 bytes, or 63 blocks, so decryption must join many blocks.
        Assert.Equal(1000, text.Length);
        Assert.Equal(text, new GDECrypto { Pass = "pass", Salt = salt, IV = iv }.Decrypt(cipher));
        // A wrong pass is expected to give an empty string rather than throw.
        Assert.Equal("", new GDECrypto { Pass = "wrong", Salt = salt, IV = iv }.Decrypt(cipher));
    }
}
