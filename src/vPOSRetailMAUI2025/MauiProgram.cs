using Microsoft.Extensions.Logging;

namespace vPOSRetailMAUI2025;

public static class MauiProgram
{
}
