/*
 * Checks that SubstitutePlaceholderOrRemoveArgument puts a value containing spaces in quotes, and
 * that an empty value drops the whole argument holding the placeholder, together with its quotes
 * and one separating space.
 */
using SylaNex.DentalObjects.Utils;
using Xunit;

namespace SylaNex.Tests;

public class CommandLineUtilityTests
{
    [Fact]
    public void PlaceholderWithValueIsReplacedAndQuotedWhenItHasSpaces()
    {
        var commandLine = "tool /out=%OUT% /v";
        CommandLineUtility.SubstitutePlaceholderOrRemoveArgument(ref commandLine, "%OUT%", () => "C:\\My Dir");
        Assert.Equal("tool /out=\"C:\\My Dir\" /v", commandLine);
    }

    [Fact]
    public void PlaceholderWithEmptyValueRemovesItsArgument()
    {
        var commandLine = "tool /out=\"%OUT%\" /v";
        CommandLineUtility.SubstitutePlaceholderOrRemoveArgument(ref commandLine, "%OUT%", () => "");
        Assert.Equal("tool /v", commandLine);
    }
}
