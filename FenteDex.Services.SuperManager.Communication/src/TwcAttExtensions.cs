using System.Reflection;
using FenteDex.Framework.Infra;

namespace FenteDex.Services.SuperManager.Communication;

/// <summary>
/// Reads the TwcAtt prompt of a terminal script's question: the text shown and the input command.
/// </summary>
public static class TwcAttExtensions
{
    public static string Display(this Enum value) => GetTwcAtt(value)?.Display;

    public static string Command(this Enum value) => GetTwcAtt(value)?.Command;

    private static TwcAtt GetTwcAtt(Enum value) => value.GetType().GetField(value.ToString())?.GetCustomAttribute<TwcAtt>();
}
