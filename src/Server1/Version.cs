/*
 * Represents a three-part build.major.minor version. It can be built from ints, from strings or
 * from a dotted string, printed back with GetVersion, and compared against another Version. The
 * clientOS and patchNoteNo fields appear in no method here; ToJson serializes them along with the
 * rest.
 */
using CodeStage.AntiCheat.ObscuredTypes;

using System;
namespace Server1 {
    public class Version {
        public int buildVersion;
        public int majorVersion;
        public int minorVersion;

        //OS
        public eSystemOS clientOS;

        public int patchNoteNo;

        public string ToJson() {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        /// <summary>
        /// Leaves every part at 0.
        /// </summary>
        public Version() {
            
        }

        public Version(int build, int major, int minor) {
            buildVersion = build;
            majorVersion = major;
            minorVersion = minor;
        }

        /// <summary>
        /// int.Parse throws FormatException on non-numeric text.
        /// </summary>
        public Version(string build, string major, string minor) {
            buildVersion = int.Parse(build);
            majorVersion = int.Parse(major);
            minorVersion = int.Parse(minor);
        }

        public Version(string version) {
            SetVersion(version);
        }

        public string GetVersion() {
            return string.Format("{0}.{1}.{2}", buildVersion, majorVersion, minorVersion);
        }

        public void SetVersion(string version) {
            string[] versionChunk = version.Split('.');

            buildVersion = int.Parse(versionChunk[0]);
            majorVersion = int.Parse(versionChunk[1]);
            minorVersion = int.Parse(versionChunk[2]);
        }

        /// <summary>
        /// Compares parts in order; the first part that differs decides the result,
        /// so 2.0.0 against 1.5.0 returns Ok.
        /// </summary>
        public eVersionCompareResultType CompareVersion(Version lastestVersion) {
            // A lower build returns Change, a lower major returns HaveToDownload, and a lower
            // minor returns ShallYouDownload. For example, 1.2.3 against 1.3.0 gives
            // HaveToDownload, and equal versions give Ok.
            if (this.buildVersion < lastestVersion.buildVersion) {
                return eVersionCompareResultType.Change;
            } else if (this.buildVersion > lastestVersion.buildVersion) {
                return eVersionCompareResultType.Ok;
            } else if(this.majorVersion < lastestVersion.majorVersion) {
                return eVersionCompareResultType.HaveToDownload;
            } else if (this.majorVersion > lastestVersion.majorVersion) {
                return eVersionCompareResultType.Ok;
            }else if(this.minorVersion < lastestVersion.minorVersion) {
                return eVersionCompareResultType.ShallYouDownload;
            }

            return eVersionCompareResultType.Ok;
        }
    }
}
