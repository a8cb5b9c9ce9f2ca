namespace VelmeRex.Core.Infrastructure
{
  public static class Configuration
  {
    public static bool IsTestVersion
    {
      get
      {
        return false;
      }
    }

    /// <summary>
    /// Fixed sport; converters switch text keys on this value.
    /// </summary>
    public static SportType SportType
    {
      get { return SportType.FieldHockey; }
    }

  }
}
