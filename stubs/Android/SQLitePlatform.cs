// Stand-in for SQLite.Net.Platform.XamarinAndroid: the served sqlite-net-pcl brings its own
// native SQLite, so the platform object only marks the choice.
namespace SQLite.Net.Platform.XamarinAndroid
{
    public class SQLitePlatformAndroid : SQLite.Net.Interop.ISQLitePlatform { }
}
