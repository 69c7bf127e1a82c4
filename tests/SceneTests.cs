/*
 * Runs each scene from scripted command text, one command per line such as click, type, pick, run
 * or tap, and then reads back input fields, colours and which objects exist. Play loads a scene
 * and feeds it commands, Do feeds more commands to the scene already loaded, and RunUntil advances
 * frames one at a time until a condition holds. Find, Text and Shown look objects up by name, so
 * each test depends on the names its scene gives them.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using TextCopy;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine is one static player loop, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SceneTests
{
    internal static void Play(string scene, string commands = "")
    {
        // The whole command text goes to Game.Play as a reader; an empty string loads the scene
        // with no commands.
        Game.Play(scene, new StringReader(commands));
    }

    internal static void Do(string commands)
    {
        Game.Commands(new StringReader(commands));
    }

    internal static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    internal static string Text(string name)
    {
        return Find<TMP_InputField>(name).text;
    }

    internal static bool Shown(string name)
    {
        // An object counts as shown when GameObject.Find returns it by name; the tests use this
        // for panels and buttons that come and go.
        return GameObject.Find(name) != null;
    }

    static void RunUntil(Func<bool> done)
    {
        // The condition is checked before each frame, so no frame runs when it already holds;
        // after 100000 frames the loop stops and the assert fails the test instead of letting it
        // hang.
        for (int frame = 0; frame < 100000 && !done(); frame++)
        {
            Engine.Frame();
        }
        Assert.True(done());
    }

    /// <summary>
    /// Pick selects the algorithm; each expected digest has its own hex length (64, 32, 40, 96 and
    /// 128 characters), so the preview's length alone shows which pick took effect.
    /// </summary>
    [Theory]
    [InlineData("", 0, "e3b0c44298fc1c149afbf4c8996fb92427ae41e4649b934ca495991b7852b855")]
    [InlineData("abc", 1, "900150983cd24fb0d6963f7d28e17f72")]
    [InlineData("abc", 2, "a9993e364706816aba3e25717850c26c9cd0d89d")]
    [InlineData("abc", 3, "cb00753f45a35e8bb5a03d699ac65007272c32ab0eded1631a8b605a43ff5bed8086072ba1e7cc2358baeca134c825a7")]
    [InlineData("abc", 4, "ddaf35a193617abacc417349ae20413112e6fa4e89a97ea20a9eeee64b55d39a2192992a274fc1a836ba3c23a3feebbd454d4423643ce80e2a9ac94fa54ca49f")]
    public void HashShowsTheDigestPicked(string input, int pick, string digest)
    {
        Play("hash", "type input " + input + "\npick algorithm " + pick + "\nclick hash");
        Assert.Equal(digest, Text("preview"));
    }

    [Fact]
    public void PowMinesUntilTheHashHasTheZeroes()
    {
        Play("pow", "type difficulty 2\nclick mine");
        // Mining spans many frames, so the test polls until the hash shows the two leading zeros
        // that difficulty 2 asks for.
        RunUntil(() => Text("hash").StartsWith("00"));
        string nonce = Text("nonce");
        // Five more frames leave the nonce unchanged, showing mining stopped once the target was
        // met.
        Do("run 5");
        Assert.Equal(nonce, Text("nonce"));
        // The shown hash must be the lowercase hex SHA-256 of the UTF-8 text "Bitcoin" followed by
        // the nonce.
        Assert.Equal(Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes("Bitcoin" + nonce))), Text("hash"));
        Assert.True(Find<Button>("mine").interactable);
    }

    [Fact]
    public void BlockMinesANonceAFrameAndAnEditBreaksIt()
    {
        Play("block", "type data hello\nclick mine");
        // The click itself tries nonce 1 and each frame tries the next, so one frame moves it to
        // 2.
        Assert.Equal("1", Text("nonce"));
        Do("run 1");
        Assert.Equal("2", Text("nonce"));
        // The mine button comes back when mining finishes.
        RunUntil(() => Shown("mine"));
        Do("run 1");
        Assert.StartsWith("00", Text("hash"));
        Assert.Equal(Scenes.Valid, Find<Image>("hash").color);
        Do("type data changed");
        Assert.Equal(Scenes.Invalid, Find<Image>("hash").color);
    }

    [Fact]
    public void BlockCancelsAndKeepsTheDifficultyInRange()
    {
        Play("block", "type difficulty 5\nclick mine\nclick cancel");
        string nonce = Text("nonce");
        Do("run 3");
        // Three frames leave the nonce where cancel stopped it, and the cancel button is gone.
        Assert.Equal(nonce, Text("nonce"));
        Assert.False(Shown("cancel"));
        Do("type difficulty 0");
        // Difficulty is clamped to the range 1 to 5: 0 becomes 1 and 6 becomes 5.
        Assert.Equal("1", Text("difficulty"));
        Do("type difficulty 6");
        Assert.Equal("5", Text("difficulty"));
    }

    [Fact]
    public void ChainLinksMinedBlocksAndAnEditBreaksTheRest()
    {
        Play("blockchain");
        Assert.Equal("Block No. 0", Text("index"));
        Assert.Equal("Genesis", Text("data"));
        Blocks[] blocks = Find<Blockchain>("Blockchain").blocks;
        Do("click mine");
        // Block 0 turns the valid colour once mined, and its hash then fills block 1's
        // previous-hash field.
        RunUntil(() => blocks[0].GetComponent<Image>().color.Equals(Scenes.Valid));
        Assert.StartsWith("00", blocks[0].blockHash);
        Assert.Equal(blocks[0].blockHash, blocks[1].previousHash);
        Do("click block1");
        Assert.Equal("Block No. 1", Text("index"));
        Assert.Equal(blocks[1].previousHash, Text("previousHash"));
        // Shown again, block 1 still mines alone, and the genesis keeps its hash.
        string genesisHash = blocks[0].blockHash;
        // Leaving block 1 for block 0 and coming back must not set block 0 mining as well.
        Do("click block0\nclick block1\nclick mine");
        RunUntil(() => blocks[1].GetComponent<Image>().color.Equals(Scenes.Valid));
        Assert.StartsWith("00", blocks[1].blockHash);
        Assert.Equal(genesisHash, blocks[0].blockHash);
        Do("type data edited");
        // Editing block 1's data invalidates it and block 2 after it, while block 0 stays valid.
        Assert.Equal(new[] { Scenes.Valid, Scenes.Invalid, Scenes.Invalid }, blocks.Select(b => b.GetComponent<Image>().color));
    }

    [Fact]
    public void MerkleFlagsTheChangedPathOnceSettled()
    {
        // Thirty frames let the tree settle before the hashes are recorded.
        Play("merkle", "run 30");
        string[] keys = { "H1", "H2", "H3", "H4", "H12", "H34", "Root" };
        string[] before = keys.Select(k => Find<Node>(k).hash).ToArray();
        // Editing tx2 changes only the hashes on its path to the root, H2, H12 and Root, which
        // take the changed colour; the other four keep their hash and the normal colour.
        Do("click tx2\ntype amount 999\nrun 3");
        for (int i = 0; i < keys.Length; i++)
        {
            bool onPath = keys[i] is "H2" or "H12" or "Root";
            Assert.Equal(onPath, Find<Node>(keys[i]).hash != before[i]);
            Assert.Equal(onPath ? Scenes.Changed : Scenes.Normal, Find<Image>(keys[i]).color);
        }
        // Closing the blocker and opening H2 shows its key and hash, and viewing it returns its
        // colour to normal.
        Do("click blocker\nclick H2");
        Assert.Equal("H2", Find<TMP_Text>("key").text);
        Assert.Equal(Find<Node>("H2").hash, Text("nodeHash"));
        Assert.Equal(Scenes.Normal, Find<Image>("H2").color);
    }

    [Fact]
    public void WalletSignsAndVerifies()
    {
        Play("wallet", "click create\ntype message hello\nclick sign");
        // The private key is five uppercase hex digits, the address a B and 40 lowercase hex
        // digits, and the signature a string of binary digits.
        Assert.Matches("^[0-9A-F]{5}$", Text("privateKey"));
        Assert.Matches("^B[0-9a-f]{40}$", Text("address"));
        string publicKey = Text("publicKey"), signature = Text("signature");
        Assert.Matches("^[01]+$", signature);
        // The verify tab takes over the public key, signature and message from the sign tab.
        Do("click verifyTab");
        Assert.False(Shown("signPanel"));
        Assert.Equal(new[] { publicKey, signature, "hello" }, new[] { Text("publicKey2"), Text("signature2"), Text("message2") });
        Camera camera = Find<Camera>("camera");
        Do("click verify");
        Assert.Equal(Scenes.Valid, camera.backgroundColor);
        // A signature that is not hex is a harmless mistake: no colour is set.
        Do("type signature2 " + StaticFunctions.ToBinary(Encoding.ASCII.GetBytes("zz")) + "\nclick verify");
        Assert.Equal(Scenes.Valid, camera.backgroundColor);
        // A random signature fails, and so does the original signature over an edited message; the
        // wallet's message text keeps the edit.
        Do("click random\nclick verify");
        Assert.Equal(Scenes.Invalid, camera.backgroundColor);
        Do("type signature2 " + signature + "\ntype message2 hellx\nclick verify");
        Assert.Equal(Scenes.Invalid, camera.backgroundColor);
        Assert.Equal("hellx", Find<Wallet>("Wallet").messageText.text);
    }

    [Fact]
    public void DialogTypesItselfAndSteps()
    {
        Play("menu", "run 1");
        string[] dialogs = Find<SceneControl>("SceneControl").dialogs;
        TMP_Text text = Find<TMP_Text>("dialogText");
        // After one frame only the first few characters are typed.
        Assert.InRange(text.text.Length, 1, 5);
        Do("run 100\nclick next");
        Assert.True(Shown("previous"));
        for (int frame = 0; frame < 200; frame++)
        {
            Engine.Frame();
            // No frame may show an unclosed tag: the pattern matches a '<' with no '>' after it,
            // so rich-text tags must appear whole.
            Assert.DoesNotMatch("<[^>]*$", text.text);
        }
        Assert.Equal(dialogs[1], text.text);
        Do("click previous\nrun 200");
        Assert.Equal(dialogs[0], text.text);
        // Back on the first dialog, the previous button is hidden.
        Assert.False(Shown("previous"));
        Do("click next\nrun 200\nclick next\nrun 200\nclick next");
        // The third next from the first dialog closes the box and the screen, and exit in a fresh
        // menu does the same.
        Assert.False(Shown("dialogBox") || Shown("screen"));
        Play("menu", "click exit");
        Assert.False(Shown("dialogBox") || Shown("screen"));
    }

    [Fact]
    public void MenuShowsSectionsCopiesAndLoadsScenes()
    {
        Play("menu", "click playSection\nclick hidePanel");
        Assert.False(Shown("learn") || Shown("screen"));
        Assert.True(Shown("play"));
        Do("click showPanel\nclick copy");
        Assert.True(Shown("screen"));
        Assert.Equal(Scenes.Site, ClipboardService.GetText());
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        // Console output is captured while the site link is clicked, then restored before the
        // asserts.
        Console.SetOut(printed);
        Do("click site");
        Console.SetOut(console);
        Assert.Contains(Scenes.Site, printed.ToString());
        Do("click wallet");
        Assert.True(Shown("Wallet"));
        Play("menu", "click quit");
        // Quitting is seen through the Engine.quit flag.
        Assert.True(Engine.quit);
    }

    [Fact]
    public void BenchmarkSpawnsBothKindsOfText()
    {
        Play("benchmark");
        GameObject[] spawned = UnityEngine.Object.FindObjectsOfType<GameObject>().Where(g => g.name == "New Game Object").ToArray();
        Color yellow = new Color(1f, 1f, 0f);
        // Twelve yellow TextMeshPro objects showing "@" and twelve TextMesh objects showing "@"
        // with the benchmark font's material; both kinds keep the default object name.
        Assert.Equal(12, spawned.Count(g => g.GetComponent<TextMeshPro>() is TextMeshPro t && t.text == "@" && t.color.Equals(yellow)));
        Material material = Find<TMPro.Examples.Benchmark03>("TextMeshBenchmark").TheFont.material;
        Assert.Equal(12, spawned.Count(g => g.GetComponent<TextMesh>() is TextMesh t && t.text == "@" && g.GetComponent<Renderer>().sharedMaterial == material));
    }
}
