/// <summary>
/// DataManager passes every stage point coordinate through decrypt. The stage files that ship keep
/// their coordinates as plain numbers, so a value is handed back as it is stored.
/// </summary>
public class DataProcessor
{
    private static DataProcessor instance;

    public static DataProcessor getInstance()
    {
        if (instance == null)
        {
            instance = new DataProcessor();
        }

        return instance;
    }

    public int decrypt(int value)
    {
        return value;
    }
}
