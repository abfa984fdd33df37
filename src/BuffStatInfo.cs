/*
 * Holds one stat type paired with a double value; plain data with no behavior.
 */
using System.IO.Compression;
using Server1;
public class BuffStatInfo {
    public eStatType buffType;
    public double value;
}
