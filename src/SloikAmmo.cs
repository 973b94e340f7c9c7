using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SloikAmmo : MonoBehaviour
{
    private int _points = 100;

    private int _fasolkaCost = 5;
    private int _pulpetyCost = 10;

    public int Points
    {
        get { return _points; }
        // Every change, including spending, raises AmmoChanged.
        private set
        {
            _points = value;
            if (AmmoChanged != null)
            {
                AmmoChanged();
            }
        }
    }

    public event Action AmmoChanged;

    /// <summary>
    /// Collected from children on first access and subscribed once. Entries added later are never
    /// picked up.
    /// </summary>
    public List<AmmoEntry> AllAmmos
    {
        get
        {
            if (_ammoEntries != null)
                return _ammoEntries;
            _ammoEntries = GetComponentsInChildren<AmmoEntry>().ToList();

            _ammoEntries.ForEach(x =>
            {
                x.Click += AmmoEntry_Click;
            });

            return _ammoEntries;
        }
    }

    private void AmmoEntry_Click(AmmoEntry ammoEntry)
    {
        SelectAmmo(ammoEntry);
    }

    private List<AmmoEntry> _ammoEntries;
    private AmmoEntry _selectedAmmoEntry;

    public AmmoEntry SelectedAmmoEntry
    {
        get
        {
            // Falls back to the Rock entry when the balance no longer covers the current choice.
            if (EnoughtPoints(_selectedAmmoEntry))
                return _selectedAmmoEntry;
            _selectedAmmoEntry = FreeAmmoEntry;
            SelectAmmo(_selectedAmmoEntry);
            return _selectedAmmoEntry;
        }
        set { _selectedAmmoEntry = value; }
    }

    public void SpendPoints(AmmoEntry ammoEntry)
    {
        // Greanade costs 10, ImpackFuseGrenade 5, and anything else is free. This method doesn't
        // check the balance.
        if (ammoEntry.AmmoType == WeaponEnum.Greanade)
        {
            Points -= _pulpetyCost;
        }
        if (ammoEntry.AmmoType == WeaponEnum.ImpackFuseGrenade)
        {
            Points -= _fasolkaCost;
        }

    }

    public void IncreasePoints(int value)
    {
        Points += value;
    }

    /// <summary>
    /// Exactly the cost is enough: with 10 points a Greanade is affordable and leaves 0.
    /// </summary>
    private bool EnoughtPoints(AmmoEntry ammoEntry)
    {
        if (ammoEntry.AmmoType == WeaponEnum.Greanade)
        {
            return Points >= _pulpetyCost;
        }

        if (ammoEntry.AmmoType == WeaponEnum.ImpackFuseGrenade)
        {
            return Points >= _fasolkaCost;
        }

        return true;
    }

    public AmmoEntry FreeAmmoEntry
    {
        get
        {
            // Throws InvalidOperationException if no child entry has AmmoType Rock.
            return AllAmmos.First(x => x.AmmoType == WeaponEnum.Rock);
        }
    }
    void Start()
    {
        SelectDefault();
    }

    private void SelectDefault()
    {
        SelectAmmo(FreeAmmoEntry);
    }


    public void SelectAmmo(AmmoEntry entry)
    {
        // Clears every highlight before marking the chosen one. The setter below doesn't recheck
        // points.
        AllAmmos.ForEach(x => x.Restore());
        entry.HighLight();

        SelectedAmmoEntry = entry;
    }
}
