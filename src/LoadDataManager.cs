/*
 * Holds references to a data panel, three item prefabs and three UITables; Awake is empty, so
 * nothing is built here.
 */
using UnityEngine;
using SimpleTimer;
using GameData;

public class LoadDataManager : MonoBehaviour
{
    public GameObject PanelDataMain;
    public GameObject prefabKhuyenMai;
    public GameObject prefabEvent;
    public GameObject prefabMission;

    public UITable TBKhuyenMai;
    public UITable TBSuKien;
    public UITable TBNhiemVu;

    void Awake()
    {

    }
}
