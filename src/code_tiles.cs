/*
 * Declares asset types that add no behavior of their own to X_Asset and differ only in their type.
 */
using UnityEngine;

/// <summary>
/// Constructors here are all empty; setup is left to the inherited Initialization.
/// </summary>
public class X_Atomic_8x8_64 : X_Asset {

    public X_Atomic_8x8_64() {

    }

    /// <summary>
    /// Empty and without a base call, so any setup X_Asset puts in this hook is skipped for this
    /// type; each empty InitializationChild below does the same.
    /// </summary>
    protected override void InitializationChild() {

    }

    /// <summary>
    /// Likewise turns the per-update hook into a no-op, as every empty UpdateChild in this file
    /// does.
    /// </summary>
    protected override void UpdateChild() {

    }

}

public class X_Corridor_01 : X_Asset {

    public X_Corridor_01() {

    }

    protected override void InitializationChild() {

    }

    protected override void UpdateChild() {

    }

}

public class X_Creepy_Logo : X_Asset {

    public X_Creepy_Logo() {

    }

    protected override void InitializationChild() {

    }

    protected override void UpdateChild() {

    }

}

public class X_Fireball_01_8x4_32 : X_Asset {

    public X_Fireball_01_8x4_32() {

    }

    protected override void InitializationChild() {

    }

    protected override void UpdateChild() {

    }

}

/// <summary>
/// Derives from X_Asset, not X_GroundAsset, so it gets none of the ground asset's drag handling
/// that lifts and freezes assets resting on it.
/// </summary>
public class X_Ground_01_8x6_48 : X_Asset {

    public X_Ground_01_8x6_48() {

    }

    protected override void InitializationChild() {

    }

    protected override void UpdateChild() {

    }

}

/// <summary>
/// The Kaboom, Puff and Punch types below repeat the same empty pattern; only the class name tells
/// them apart.
/// </summary>
public class X_Kaboom_01_8x6_48 : X_Asset {

    public X_Kaboom_01_8x6_48() {

    }

    protected override void InitializationChild() {

    }

    protected override void UpdateChild() {

    }

}

public class X_Kaboom_02_8x5_40 : X_Asset {

    public X_Kaboom_02_8x5_40() {

    }

    protected override void InitializationChild() {

    }

    protected override void UpdateChild() {

    }

}

public class X_Kaboom_03_8x8_64 : X_Asset {

    public X_Kaboom_03_8x8_64() {

    }

    protected override void InitializationChild() {

    }

    protected override void UpdateChild() {

    }

}

public class X_Kaboom_04_8x5_40 : X_Asset {

    public X_Kaboom_04_8x5_40() {

    }

    protected override void InitializationChild() {

    }

    protected override void UpdateChild() {

    }

}

public class X_Kaboom_05_8x5_40 : X_Asset {

    public X_Kaboom_05_8x5_40() {

    }

    protected override void InitializationChild() {

    }

    protected override void UpdateChild() {

    }

}

public class X_Kaboom_06_8x5_40 : X_Asset {

    public X_Kaboom_06_8x5_40() {

    }

    protected override void InitializationChild() {

    }

    protected override void UpdateChild() {

    }

}

/// <summary>
/// Overrides neither hook, so unlike the other types here it runs InitializationChild and
/// UpdateChild as X_Asset defines them.
/// </summary>
public class X_Light_01 : X_Asset {

    public X_Light_01() {

    }


}

public class X_Presentoir_01 : X_Asset {

    public X_Presentoir_01() {

    }

    protected override void InitializationChild() {

    }

    protected override void UpdateChild() {

    }

}

public class X_Puff_01_8x5_40 : X_Asset {

    public X_Puff_01_8x5_40() {

    }

    protected override void InitializationChild() {

    }

    protected override void UpdateChild() {

    }

}

public class X_Puff_02_8x5_40 : X_Asset {

    public X_Puff_02_8x5_40() {

    }

    protected override void InitializationChild() {

    }

    protected override void UpdateChild() {

    }

}

public class X_Puff_03_8x5_40 : X_Asset {

    public X_Puff_03_8x5_40() {

    }

    protected override void InitializationChild() {

    }

    protected override void UpdateChild() {

    }

}

public class X_Punch_01_8x8_64 : X_Asset {

    public X_Punch_01_8x8_64() {

    }

    protected override void InitializationChild() {

    }

    protected override void UpdateChild() {

    }

}

public class X_Punch_02_8x6_48 : X_Asset {

    public X_Punch_02_8x6_48() {

    }

    protected override void InitializationChild() {

    }

    protected override void UpdateChild() {

    }

}
