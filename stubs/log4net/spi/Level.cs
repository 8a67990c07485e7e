// Stand-in for the host's log4net fork, log4net.spi.Level: a named logging level with an order value.
namespace log4net.spi
{
  public sealed class Level
  {
    public static readonly Level VERBOSE = new Level( 10000, "VERBOSE" );
    public static readonly Level TRACE = new Level( 20000, "TRACE" );
    public static readonly Level DEBUG = new Level( 30000, "DEBUG" );
    public static readonly Level INFO = new Level( 40000, "INFO" );
    public static readonly Level WARN = new Level( 60000, "WARN" );
    public static readonly Level ERROR = new Level( 70000, "ERROR" );

    public Level( int p_Value, string p_Name )
    {
      Value = p_Value;
      Name = p_Name;
    }

    public int Value { get; }

    public string Name { get; }

    public override string ToString()
    {
      return Name;
    }
  }
}
