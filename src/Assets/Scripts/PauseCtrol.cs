using UnityEngine;

// the pause dialog: the in-round quit dialog
public class PauseCtrol : IsExit_Main {
}
