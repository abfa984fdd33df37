/*
 * Artifact flags for purchased and allocated, plus a grade and level that both start at 1.
 */
namespace Server1 {
    public class UserArtifactInfoClass {
        public bool purchased;
        public bool allocated;
        public int grade = 1;
        public int level = 1;
    }
}
