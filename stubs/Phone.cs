// Stand-in for the phone's native side behind PhoneHelper: the store, the analytics service and the Facebook
// invite dialog. The store answers every purchase unpaid; only the host's own call AcceptPayments makes it pay.
using System.Collections.Generic;

public class Phone
{
    /// <summary>The items the store was asked to sell.</summary>
    public readonly List<string> m_ShopItems = new List<string>();
    /// <summary>The kind of item descriptions asked of the store; 0 when not asked.</summary>
    public int m_DescRequest;
    public readonly List<string> m_Tracked = new List<string>();
    /// <summary>The friends the invite dialog sent a request to.</summary>
    public readonly List<string> m_Invited = new List<string>();
    private bool m_Pays;

    public void AcceptPayments()
    {
        m_Pays = true;
    }

    /// <summary>Whether the purchase of an item was paid.</summary>
    public bool Buy(string pid)
    {
        return m_Pays && m_ShopItems.Contains(pid);
    }

    public void Track(string line)
    {
        m_Tracked.Add(line);
    }

    /// <summary>The invite dialog: sends the request to the friends given (none given: nobody is picked) and tells to whom.</summary>
    public string[] Invite(string[] friends)
    {
        friends = friends ?? new string[0];
        m_Invited.AddRange(friends);
        return friends;
    }
}
