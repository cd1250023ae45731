// Stand-ins for small plug-ins (not the plug-ins themselves): TextFx's TextFxNative (keeps its
// text), Anti-Cheat Toolkit's ObscuredInt (a plain int), I2's PrizeWheel (empty), and the
// namespaces that the scripts import without using anything from them.
using UnityEngine;

namespace TextFx
{
    public class TextFxNative : MonoBehaviour
    {
        public string text = "";
        public void SetText(string value) { text = value; }
    }
}

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredInt
    {
        int value;
        public static implicit operator ObscuredInt(int value) { return new ObscuredInt { value = value }; }
        public static implicit operator int(ObscuredInt obscured) { return obscured.value; }
        public override string ToString() { return value.ToString(); }
    }
}

namespace I2.MiniGames
{
    public class PrizeWheel : MonoBehaviour { }
}

namespace DG.Tweening { }
namespace DG.Tweening.Core { }
namespace DG.Tweening.Plugins.Options { }
namespace UnityEngine.UI { }
namespace GameData { }
namespace SimpleTimer { }
namespace Disconnect { }
namespace Stores { }
