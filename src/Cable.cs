/*
 * The generic connector ids: one entry a kind of connector, its generic id first.
 */
public static class Cable
{
    public static string[][] genericIds =
    {
        new[] { "200" }, // PSU SATA socket
        new[] { "201" }, // PSU CPU power socket
        new[] { "202" }, // PSU Molex socket
        new[] { "203" }, // PSU PCIe socket
        new[] { "204" }, // drive SATA power
        new[] { "205" }, // drive SATA data
        new[] { "206" }, // motherboard SATA data
        new[] { "207" }, // motherboard CPU power
        new[] { "208" }, // Molex device
        new[] { "209" }, // CPU fan header
        new[] { "210" }, // case fan header
        new[] { "211" }, // fan
        new[] { "212" }, // RGB header
        new[] { "213" }, // front USB 3
        new[] { "214" }, // front USB 2
        new[] { "215" }, // front audio
        new[] { "216" }, // front panel
        new[] { "217" }, // PSU 24-pin socket
        new[] { "218" }, // motherboard 24-pin
        new[] { "219" }  // GPU PCIe power
    };
}
