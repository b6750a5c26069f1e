// Stand-in for Windows PowerShell's host interfaces: only the members this project's host
// overrides. The value types carry nothing, since no member of the host that uses them works.
using System.Globalization;

namespace System.Management.Automation.Host
{
    public abstract class PSHost
    {
        public abstract CultureInfo CurrentCulture { get; }

        public abstract CultureInfo CurrentUICulture { get; }

        public abstract Guid InstanceId { get; }

        public abstract string Name { get; }

        public abstract PSHostUserInterface UI { get; }

        public abstract Version Version { get; }

        public abstract void EnterNestedPrompt();

        public abstract void ExitNestedPrompt();

        public abstract void NotifyBeginApplication();

        public abstract void NotifyEndApplication();

        public abstract void SetShouldExit(int exitCode);
    }

    /// <summary>
    /// PowerShell's class also declares abstract prompt, credential-reading and error, warning,
    /// verbose, debug and progress writing members, which this stub leaves out.
    /// </summary>
    public abstract class PSHostUserInterface
    {
        public abstract PSHostRawUserInterface RawUI { get; }

        public abstract string ReadLine();

        public abstract void Write(string value);

        public abstract void WriteLine(string value);
    }

    public abstract class PSHostRawUserInterface
    {
        public abstract ConsoleColor BackgroundColor { get; set; }

        public abstract Size BufferSize { get; set; }

        public abstract Coordinates CursorPosition { get; set; }

        public abstract int CursorSize { get; set; }

        public abstract ConsoleColor ForegroundColor { get; set; }

        public abstract bool KeyAvailable { get; }

        public abstract Size MaxPhysicalWindowSize { get; }

        public abstract Size MaxWindowSize { get; }

        public abstract Coordinates WindowPosition { get; set; }

        public abstract Size WindowSize { get; set; }

        public abstract string WindowTitle { get; set; }

        public abstract void FlushInputBuffer();

        public abstract BufferCell[,] GetBufferContents(Rectangle rectangle);

        public abstract KeyInfo ReadKey(ReadKeyOptions options);

        public abstract void ScrollBufferContents(Rectangle source, Coordinates destination, Rectangle clip, BufferCell fill);

        public abstract void SetBufferContents(Rectangle rectangle, BufferCell fill);

        public abstract void SetBufferContents(Coordinates origin, BufferCell[,] contents);
    }

    public struct Size
    {
    }

    public struct Coordinates
    {
    }

    public struct Rectangle
    {
    }

    public struct BufferCell
    {
    }

    public struct KeyInfo
    {
    }

    /// <summary>
    /// This stub defines no values. PowerShell's ReadKeyOptions is a flags enum with values such as
    /// AllowCtrlC, NoEcho, IncludeKeyDown and IncludeKeyUp.
    /// </summary>
    public enum ReadKeyOptions
    {
    }
}
