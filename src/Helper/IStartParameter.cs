/*
 * Contract for checking whether a named start parameter exists and reading it.
 */
namespace Alrato.Telamon.Framework.General.Helper
{
    public interface IStartParameter
    {

        bool HasParameter(string parameterName);

        string GetParameter(string parameterName);

    }
}
