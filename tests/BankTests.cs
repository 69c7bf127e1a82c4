/*
 * Drives the bank and ledger scenes through scripted clicks and typing. It then checks balances,
 * transaction data, each ledger copy's network hash and which panels are shown. Play starts a
 * scene and Do carries on from the state the earlier commands left.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static SceneTests;

public class BankTests
{
    /// <summary>
    /// Returns the three ledger copies in a fixed order, so index 0 is Alice's copy, the one edited
    /// in the network test.
    /// </summary>
    static Bank[] Ledgers()
    {
        return new[] { "AliceLedger", "BobLedger", "CarolLedger" }.Select(Find<Bank>).ToArray();
    }

    [Fact]
    public void CentralBankSendsFundsFromTheViewedAccount()
    {
        Play("bank", "click Alice");
        Assert.Equal("Alice", Find<TMP_Text>("accName").text);
        Assert.Equal("$2500", Text("balance"));
        Do("click sendFunds");
        Assert.True(Shown("sendPanel"));
        Assert.False(Shown("accountPanel"));
        Bank bank = Find<Bank>("Bank");
        // An empty or non-numeric amount is a harmless mistake: nothing is sent.
        Do("click toBob\nclick send\ntype amount abc\nclick send");
        // Still one entry: the failed sends added nothing to the list.
        Assert.Single(bank.transactionList);
        Do("type amount 100\nclick send");
        Tx tx = bank.transactionList.Last();
        // Tx data joins number, sender, amount and receiver, so the second transaction reads 2,
        // Alice, 100, Bob.
        Assert.Equal("2Alice100Bob", tx.GetTxData());
        // Alice drops from the 2500 shown above to 2400, and Bob gains 100 to reach 5600.
        Assert.Equal(new[] { 2400, 5600 }, new[] { Find<BankAcc>("Alice").balance, Find<BankAcc>("Bob").balance });
        Assert.False(Shown("sendPanel") || Shown("blocker"));
    }

    [Fact]
    public void PrinterCopiesTheCashOnEachTap()
    {
        Play("bank", "tap\ntap");
        Transform printer = GameObject.Find("printer").transform;
        // Counts only clones parented under the printer, so two taps must give exactly two.
        Assert.Equal(2, Object.FindObjectsOfType<GameObject>().Count(g => g.name == "cash(Clone)" && g.transform.parent == printer));
    }

    [Fact]
    public void SendReachesEveryLedgerCopy()
    {
        Play("ledger", "click Alice\nclick sendFunds\nclick toBob\ntype amount 100\nclick send\nclick Bob");
        // Bob's view lists both transactions, numbered 1 and 2, with the new one in the second
        // slot.
        Assert.Equal(new[] { "1", "2" }, new[] { Find<TMP_Text>("slot0.num").text, Find<TMP_Text>("slot1.num").text });
        Assert.Equal(new[] { "Alice", "100", "Bob" }, new[] { Text("slot1.from"), Text("slot1.amount"), Text("slot1.to") });
        Bank[] ledgers = Ledgers();
        Assert.All(ledgers, l => Assert.Equal("2Alice100Bob", l.transactionList.Last().GetTxData()));
        // One distinct hash means every copy agrees after the send.
        Assert.Single(ledgers.Select(l => l.bankNetworkHash).Distinct());
    }

    [Fact]
    public void NetworkFlagsYourChangedLedger()
    {
        // A non-numeric amount is a harmless mistake: it changes nothing.
        Play("ledger", "click Alice\ntype slot0.amount abc");
        Assert.Single(Ledgers().Select(l => l.bankNetworkHash).Distinct());
        Network network = Find<Network>("Network");
        Do("type slot0.amount 9999");
        // Only Alice's copy holds 9999, so her hash parts from Bob's.
        Assert.NotEqual(Ledgers()[0].bankNetworkHash, Ledgers()[1].bankNetworkHash);
        Assert.Equal(new[] { false, false, true, true, false }, new[] { "BobChain", "CarolChain", "yourChain", "note", "blocker" }.Select(Shown));
        Assert.Equal(Scenes.Invalid, network.background.color);
        Assert.False(network.SendButton.interactable);
        // The screen closes once: viewing another copy stays open.
        Do("click Bob\nrun 2");
        // Bob's copy still shows the original 2500, so the edit touched Alice's copy only.
        Assert.Equal("2500", Text("slot0.amount"));
        Do("click Alice\ntype slot0.amount 2500");
        Assert.Equal(new[] { true, true, false, false }, new[] { "BobChain", "CarolChain", "yourChain", "note" }.Select(Shown));
        Assert.Equal(Scenes.Valid, network.background.color);
        Assert.True(network.SendButton.interactable);
        // Another copy that differs breaks the network too, though a later copy matches yours.
        Do("click Bob\ntype slot0.amount 1");
        Assert.Equal(new[] { true, false }, new[] { "note", "blocker" }.Select(Shown));
        Assert.Equal(Scenes.Invalid, network.background.color);
    }
}
