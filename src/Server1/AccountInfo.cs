/*
 * Account summaries that keep character data as a raw string, plus an array wrapper listing them.
 */
namespace Server1 {
    public class AccountInfoClass {
        public string userID;
        public string nickname;
        public int portrait;
        public string userCharacterData;
    }

    public class AccountListClass {
        public AccountInfoClass[] accountList;
    }
}
