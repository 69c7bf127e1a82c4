// One builder a scene, in place of the scene files: it creates the objects under an inactive
// root, sets the fields as the inspector would, wires the buttons, then activates the root so
// that Awake runs after the fields are set.
using System;
using System.Collections.Generic;
using TMPro;
using TMPro.Examples;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// These colours are handed to the scripts as valid, invalid, changed and normal states; "show"
    /// prints them as RGBA values.
    /// </summary>
    public static readonly Color Valid = new Color(0f, 1f, 0f);
    public static readonly Color Invalid = new Color(1f, 0f, 0f);
    public static readonly Color Changed = new Color(1f, 1f, 0f);
    public static readonly Color Normal = new Color(0.5f, 0.5f, 0.5f);
    public const string Site = "https://en.wikipedia.org/wiki/Blockchain";
    /// <summary>
    /// The merkle scene uses all four names, while the bank scenes use only the first three.
    /// </summary>
    static readonly string[] names = { "Alice", "Bob", "Carol", "Dave" };
    /// <summary>
    /// The root of the scene being built; Obj puts new objects under it by default. It and the
    /// fields below are overwritten by every Build.
    /// </summary>
    static GameObject root;
    /// <summary>
    /// Blocker and Accounts set blocker, ledger and send, and NewBank and LedgerScene read them
    /// afterwards, so Accounts must run before NewBank.
    /// </summary>
    static ScreenRaycast blocker;
    static Ledger ledger;
    static Button send;

    public static void Build(string scene)
    {
        // An unknown name throws. The loader runs after the old objects are already cleared, so
        // the error leaves no scene loaded.
        Action build = scene switch
        {
            "menu" => MenuScene,
            "hash" => HashScene,
            "pow" => PowScene,
            "block" => BlockScene,
            "blockchain" => BlockchainScene,
            "merkle" => MerkleScene,
            "bank" => BankScene,
            "ledger" => LedgerScene,
            "wallet" => WalletScene,
            "benchmark" => BenchmarkScene,
            _ => throw new ArgumentException("no scene " + scene),
        };
        // While the root is inactive, adding components wakes nothing, so each script's fields can
        // be filled before it runs.
        root = new GameObject("SceneRoot");
        root.SetActive(false);
        build();
        // Activating the root calls Awake and OnEnable on every behaviour whose own object is also
        // active, in creation order. Objects built inactive, such as panels, wait until they are
        // shown.
        root.SetActive(true);
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject g = new GameObject(name);
        // The parent is set before any component is added, so a component added next already sees
        // the inactive root.
        g.transform.parent = (parent ?? root).transform;
        g.SetActive(active);
        return g;
    }

    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// The starting text is set before any listener is added, so building a field triggers no
    /// handler.
    /// </summary>
    static TMP_InputField Field(string name, GameObject parent = null, string text = "")
    {
        TMP_InputField field = Add<TMP_InputField>(name, parent);
        field.text = text;
        return field;
    }

    /// <summary>
    /// This adds a button to an existing object, so "click NAME" on that object calls the action.
    /// </summary>
    static Button Click(GameObject g, UnityAction action)
    {
        Button button = g.AddComponent<Button>();
        button.onClick.AddListener(action);
        return button;
    }

    static Button Btn(string name, UnityAction action, GameObject parent = null)
    {
        return Click(Obj(name, parent), action);
    }

    // The blocker panel, hidden; a click on it exits.
    static void Blocker()
    {
        // The blocker starts hidden and is made active through the scripts' screen fields.
        blocker = Add<ScreenRaycast>("blocker", active: false);
        Click(blocker.gameObject, blocker.Exit);
    }

    static void MenuScene()
    {
        SceneControl control = Add<SceneControl>("SceneControl");
        control.dialogs = new[] { "Welcome! Here you learn how a blockchain works.", "A hash is the <b>fingerprint</b> of a text.", "Pick a scene to start." };
        control.screen = Obj("screen");
        control.dialogBox = Obj("dialogBox");
        control.dialogTextPreview = Add<TMP_Text>("dialogText", control.dialogBox);
        // The "previous" button starts hidden, since the first dialog line has nothing before it.
        control.previousButton = Btn("previous", control.DisplayPrevDialogText, control.dialogBox);
        control.previousButton.gameObject.SetActive(false);
        Btn("next", control.DisplayNextDialogText, control.dialogBox);
        Btn("exit", control.ExitDialog, control.dialogBox);
        // Only the learn section is active at first; the sections array lets AtivateSection switch
        // between the two.
        GameObject learn = Obj("learn"), play = Obj("play", active: false);
        control.sections = new[] { learn, play };
        Btn("learnSection", () => control.AtivateSection(learn));
        Btn("playSection", () => control.AtivateSection(play));
        // Each loop iteration has its own scene variable, so every button loads the scene it is
        // named after.
        foreach (string scene in new[] { "hash", "pow", "block", "blockchain", "merkle" })
        {
            Btn(scene, () => control.GoToScene(scene), learn);
        }
        foreach (string scene in new[] { "bank", "ledger", "wallet" })
        {
            Btn(scene, () => control.GoToScene(scene), play);
        }
        // These top-level buttons call the scene control's panel, link, copy and quit actions.
        Btn("showPanel", () => control.ShowHidePanelScreen(true));
        Btn("hidePanel", () => control.ShowHidePanelScreen(false));
        Btn("site", () => control.GoToSite(Site));
        Btn("copy", () => control.Copy(Site));
        Btn("quit", control.Quit);
    }

    static void HashScene()
    {
        Hash hash = Add<Hash>("Hash");
        hash.input = Field("input");
        // In Hash.cs's order: SHA256, MD5, SHA1, SHA384, SHA512.
        hash.hashSelector = Add<TMP_Dropdown>("algorithm");
        // The preview field receives the digest; until a digest is written it stays empty.
        hash.hashPreview = Field("preview");
        Btn("hash", hash.HashInput);
    }

    static void PowScene()
    {
        Pow pow = Add<Pow>("Pow");
        // The difficulty starts as the text "2"; nonce and hash start empty.
        pow.diffText = Field("difficulty", text: "2");
        pow.nonceText = Field("nonce");
        pow.guessText = Field("hash");
        pow.mine = Btn("mine", pow.Mine);
    }

    static void BlockScene()
    {
        Block block = Add<Block>("Block");
        block.invalidBlockColor = Invalid;
        block.validBlockColor = Valid;
        block.version = Field("version", text: "1");
        // The first block's previous hash is 64 zeros, which is the length of a SHA-256 digest in
        // hex (32 bytes, 2 digits each).
        block.previousHash = Field("previousHash", text: new string('0', 64));
        block.timeStamp = Field("timeStamp");
        block.merkleRoot = Field("merkleRoot");
        block.blockNonce = Field("nonce", text: "0");
        block.difficulty = Field("difficulty", text: "2");
        block.blockHash = Field("hash");
        // Of this scene's fields, only the hash field carries an Image, so it is the one that can
        // show the valid or invalid colour.
        block.blockHash.gameObject.AddComponent<Image>();
        block.data = Field("data");
        block.mineButton = Btn("mine", block.Mine);
        block.cancelButton = Btn("cancel", block.StopMining);
        // The cancel button starts hidden; only the mine button is shown at first.
        block.cancelButton.gameObject.SetActive(false);
    }

    static void BlockchainScene()
    {
        Blockchain chain = Add<Blockchain>("Blockchain");
        chain.invalidBlockColor = Invalid;
        chain.validBlockColor = Valid;
        chain.index = Field("index");
        chain.versionText = Field("version");
        chain.previousHashText = Field("previousHash");
        chain.timeStampText = Field("timeStamp");
        chain.merkleRootText = Field("merkleRoot");
        chain.blockNonceText = Field("nonce");
        chain.difficultyText = Field("difficulty");
        chain.blockHashText = Field("hash");
        chain.dataText = Field("data");
        chain.difficulty = 2;
        // All three blocks share one mine button, and no listener is added to it here.
        Button mine = Add<Button>("mine");
        chain.blocks = new Blocks[3];
        for (int i = 0; i < 3; i++)
        {
            Blocks block = chain.blocks[i] = Add<Blocks>("block" + i);
            // Every block starts in the invalid colour and with an empty hash.
            block.gameObject.AddComponent<Image>().color = Invalid;
            Click(block.gameObject, block.PreviewBlock);
            // Only block 0 is the genesis block; its data is "Genesis", and the others get "Block
            // 1" and "Block 2".
            block.isGenesisBlock = i == 0;
            block.mineButton = mine;
            block.blockchain = chain;
            block.blockIndex = i.ToString();
            block.previousHash = new string('0', 64);
            block.timeStamp = string.Empty;
            block.blockNonce = "0";
            block.blockHash = string.Empty;
            block.data = i == 0 ? "Genesis" : "Block " + i;
        }
        // The first block is the current one until a block is clicked and previewed.
        chain.currBlock = chain.blocks[0];
    }

    static void MerkleScene()
    {
        Blocker();
        // Both viewers start hidden and share the blocker as their screen.
        TransactionViewer txViewer = Add<TransactionViewer>("txViewer", active: false);
        txViewer.screen = blocker.gameObject;
        txViewer.txNum = Add<TMP_Text>("txNum", txViewer.gameObject);
        txViewer.from = Field("from", txViewer.gameObject);
        txViewer.amount = Field("amount", txViewer.gameObject);
        txViewer.to = Field("to", txViewer.gameObject);
        NodeViewer nodeViewer = Add<NodeViewer>("nodeViewer", active: false);
        nodeViewer.screen = blocker.gameObject;
        nodeViewer.key = Add<TMP_Text>("key", nodeViewer.gameObject);
        nodeViewer.hash = Field("nodeHash", nodeViewer.gameObject);
        // These are the panels the blocker's Exit is given.
        blocker.viewers = new[] { txViewer.gameObject, nodeViewer.gameObject };
        // The transactions come first, so the leaves read their data on the first frame.
        Transaction[] transactions = new Transaction[4];
        for (int i = 0; i < 4; i++)
        {
            Transaction tx = transactions[i] = Add<Transaction>("tx" + (i + 1));
            Click(tx.gameObject, tx.View);
            tx.txNum = i + 1;
            tx.from = names[i];
            // The amounts are 10, 20, 30 and 40. The receiver is the next name, wrapping around,
            // so tx4 goes from the fourth name to the first.
            tx.amount = (10 * (i + 1)).ToString();
            tx.to = names[(i + 1) % 4];
            tx.viewer = txViewer;
        }
        // The keys list four leaves, then two inner nodes, then the root, so indices 4 to 6 are
        // the parents.
        string[] keys = { "H1", "H2", "H3", "H4", "H12", "H34", "Root" };
        Node[] nodes = new Node[7];
        for (int i = 0; i < 7; i++)
        {
            Node node = nodes[i] = Add<Node>(keys[i]);
            node.gameObject.AddComponent<Image>().color = Normal;
            Click(node.gameObject, node.View);
            node.origColor = Normal;
            node.colorChange = Changed;
            node.key = keys[i];
            node.viewer = nodeViewer;
            // Each leaf i gets transaction i, so H1 reads tx1.
            node.isLeaf = i < 4;
            if (node.isLeaf)
            {
                node.transaction = transactions[i];
            }
            else
            {
                // The children are picked as (i - 4) * 2 and the one after it. For i = 4 that is
                // nodes 0 and 1 (H1, H2); for i = 5, nodes 2 and 3; for i = 6, nodes 4 and 5 (H12,
                // H34). Each child has a lower index, so it already exists.
                node.leftNode = nodes[(i - 4) * 2];
                node.rightNode = nodes[(i - 4) * 2 + 1];
            }
        }
    }

    // What both bank scenes share: the blocker, the account panel, the send panel, the ledger
    // with three slots and three accounts, one button each.
    static BankAcc[] Accounts(bool decentralized)
    {
        Blocker();
        // The account panel, the send panel and the ledger all start hidden behind the blocker.
        AccViewer viewer = Add<AccViewer>("accountPanel", active: false);
        viewer.screen = blocker;
        viewer.accName = Add<TMP_Text>("accName", viewer.gameObject);
        viewer.balanceText = Field("balance", viewer.gameObject);
        GameObject sendPanel = Obj("sendPanel", active: false);
        viewer.amount = Field("amount", sendPanel);
        // The send button is kept in a field so the ledger scene can hand it to the network.
        send = Btn("send", viewer.Send, sendPanel);
        ledger = Add<Ledger>("ledger", active: false);
        ledger.viewers = new List<TxViewer>();
        for (int i = 0; i < 3; i++)
        {
            // The slot parts are named like "slot0.amount", so Game's commands can address each
            // slot.
            string slotName = "slot" + i;
            TxViewer slot = Add<TxViewer>(slotName, ledger.gameObject);
            slot.txNum = Add<TMP_Text>(slotName + ".num", slot.gameObject);
            slot.from = Field(slotName + ".from", slot.gameObject);
            slot.amount = Field(slotName + ".amount", slot.gameObject);
            slot.to = Field(slotName + ".to", slot.gameObject);
            if (decentralized)
            {
                // Only the decentralized scene reacts to edits of a slot's amount. The lambda
                // captures the slot declared in this iteration.
                slot.amount.onValueChanged.AddListener(_ => slot.UpdateAmount());
            }
            ledger.viewers.Add(slot);
        }
        blocker.viewers = new[] { viewer.gameObject, sendPanel, ledger.gameObject };
        BankAcc[] accounts = new BankAcc[3];
        for (int i = 0; i < 3; i++)
        {
            BankAcc account = accounts[i] = Add<BankAcc>(names[i]);
            Click(account.gameObject, account.ViewAccount);
            account.accName = names[i];
            // The balances are 5000, 3000 and 1000.
            account.balance = 5000 - 2000 * i;
            account.screen = blocker;
            account.viewer = viewer;
            account.sendViewer = sendPanel;
            account.isDecentralized = decentralized;
            // One button per receiver in the send panel; each lambda captures its own iteration's
            // account.
            Btn("to" + names[i], () => viewer.SetReciever(account), sendPanel);
        }
        // Every account hands on the same two panels, so one send-funds button serves them all.
        Btn("sendFunds", accounts[0].SendFunds, viewer.gameObject);
        return accounts;
    }

    static Bank NewBank(string name, BankAcc[] accounts, bool accountTransactions)
    {
        // Each bank gets a fresh transaction list but shares the blocker and the single ledger
        // view.
        Bank bank = Add<Bank>(name);
        bank.accounts = accounts;
        bank.screen = blocker;
        bank.ledger = ledger;
        bank.transactionList = new List<Tx>();
        bank.accountTransactions = accountTransactions;
        return bank;
    }

    static void BankScene()
    {
        // The bank scene is the centralized case: accounts do not listen for amount edits, and the
        // bank keeps account transactions.
        Bank bank = NewBank("Bank", Accounts(false), true);
        Btn("viewLedger", bank.ViewLedger);
        CashPrinter printer = Add<CashPrinter>("printer");
        // The cash prefab: a template kept under an inactive holder, as an asset is out of the scene.
        printer.cash = Obj("cash", Obj("prefabs", active: false));
        // The template's Image is coloured with the valid colour.
        printer.cash.AddComponent<Image>().color = Valid;
    }

    static void LedgerScene()
    {
        BankAcc[] accounts = Accounts(true);
        Bank[] banks = new Bank[3];
        for (int i = 0; i < 3; i++)
        {
            // Each account gets its own bank as its ledger. All three banks share the same
            // accounts array and ledger view, and banks[0] becomes the player's bank below.
            banks[i] = accounts[i].ledger = NewBank(names[i] + "Ledger", accounts, false);
        }
        Network network = Add<Network>("Network");
        network.youBank = banks[0];
        network.otherNodes = new[] { banks[1], banks[2] };
        // The two chains to ignore start active, and the chain to include starts hidden, as does
        // the note.
        network.chainsToIgnore = new[] { Obj("BobChain"), Obj("CarolChain") };
        network.chainToInclude = Obj("yourChain", active: false);
        network.valid = Valid;
        network.invalid = Invalid;
        // The background Image starts white, the Image default.
        network.background = Add<Image>("background");
        network.SendButton = send;
        network.note = Obj("note", active: false);
        network.screen = blocker;
    }

    static void WalletScene()
    {
        Wallet wallet = Add<Wallet>("Wallet");
        // The wallet is given a camera object.
        wallet.cam = Add<Camera>("camera");
        wallet.invalidSignatureBG = Invalid;
        wallet.validSignatureBG = Valid;
        wallet.normalBG = Normal;
        // The sign panel shows first; the verify panel is hidden until its tab is clicked.
        GameObject signPanel = Obj("signPanel"), verifyPanel = Obj("verifyPanel", active: false);
        wallet.parts = new[] { signPanel, verifyPanel };
        Btn("signTab", () => wallet.ViewPart(signPanel));
        Btn("verifyTab", () => wallet.ViewPart(verifyPanel));
        wallet.addressText = Field("address", signPanel);
        wallet.privateKeyText = Field("privateKey", signPanel);
        wallet.publicKeyText = Field("publicKey", signPanel);
        wallet.messageText = Field("message", signPanel);
        wallet.signatureText = Field("signature", signPanel);
        wallet.privateKeyTextTwo = Field("privateKey2", verifyPanel);
        wallet.publicKeyTextTwo = Field("publicKey2", verifyPanel);
        wallet.messageTextTwo = Field("message2", verifyPanel);
        wallet.signatureTextTwo = Field("signature2", verifyPanel);
        // The listeners are added after every field is built with empty text, so building fires
        // none. true means the sign panel and false the verify panel.
        wallet.messageText.onValueChanged.AddListener(_ => wallet.UpdateMessage(true));
        wallet.messageTextTwo.onValueChanged.AddListener(_ => wallet.UpdateMessage(false));
        wallet.signatureText.onValueChanged.AddListener(_ => wallet.UpdateSignature(true));
        wallet.signatureTextTwo.onValueChanged.AddListener(_ => wallet.UpdateSignature(false));
        Btn("create", wallet.CreateWallet, signPanel);
        Btn("sign", wallet.Sign, signPanel);
        Btn("verify", wallet.Verify, verifyPanel);
        Btn("random", wallet.RandomSignature, verifyPanel);
    }

    static void BenchmarkScene()
    {
        // The first benchmark keeps its defaults. The second takes SpawnType 1 and a Font built in
        // code with an empty Material.
        Add<Benchmark03>("TextMeshProBenchmark");
        Benchmark03 textMesh = Add<Benchmark03>("TextMeshBenchmark");
        textMesh.SpawnType = 1;
        textMesh.TheFont = new Font { material = new Material() };
    }
}
