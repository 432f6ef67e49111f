/*
 * Holds the game's loaded table data as one shared instance: DataPaser reads XML and pushes each
 * list in through a setter, and other code reads it back through the matching getter. Each list
 * starts empty, so a getter called before its loader has run returns an empty list, not null.
 * Setters keep the caller's list reference and getters hand out that same reference, so a caller
 * that edits a returned list changes the shared data.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataInfo : ClassSingleton<DataInfo> {

    private List<DatePointData>     datePointDataList   = new List<DatePointData>();
    private List<DayData>           dayDataList         = new List<DayData>();
    private List<SkinshipBtnData>   skinshipBtnDataList = new List<SkinshipBtnData>();
    /// <summary>
    /// Has the same element type as the ordinary skinship list but is filled from a separate file
    /// by its own loader.
    /// </summary>
    private List<SkinshipBtnData>   bikiniSkinshipBtnDataList = new List<SkinshipBtnData>();
    /// <summary>
    /// Only one dialog list is held at a time; every story loader in DataPaser overwrites it, so
    /// the latest load wins.
    /// </summary>
    private List<DialogTable>       dialogTableList     = new List<DialogTable>();
    private List<GirlData>          girlDataList        = new List<GirlData>();
    private List<TalkData>          talkDataList        = new List<TalkData>();
    private List<PhotoData>         photoDataList       = new List<PhotoData>();


    // -------------------------------------------------------------------
    // Setter
    // -------------------------------------------------------------------
    public void setDatePointDataList(List<DatePointData> datePointDataList) {
        // Stores the reference as given; passing null makes the getter return null.
        this.datePointDataList = datePointDataList;
    }

    public void setDayDataList(List<DayData> dayDataList) {
        this.dayDataList = dayDataList;
    }

    public void setSkinshipBtnDataList(List<SkinshipBtnData> skinshipBtnDataList) {
        this.skinshipBtnDataList = skinshipBtnDataList;
    }

    public void setBikiniSkinshipBtnDataList(List<SkinshipBtnData> bikiniSkinshipBtnDataList) {
        this.bikiniSkinshipBtnDataList = bikiniSkinshipBtnDataList;
    }    

    public void setDialogTableList(List<DialogTable> dialogTableList) {
        this.dialogTableList = dialogTableList;
    }

    // 소녀 데이터 리스트
    public void setGirlDataList(List<GirlData> girlDataList) {
        this.girlDataList = girlDataList;
    }

    // 톡 데이터 리스트
    public void setTalkDataList(List<TalkData> talkDataList) {
        this.talkDataList = talkDataList;
    }

    //사진 데이터 리스트 
    public void setPhotoDataList(List<PhotoData> photoDataList) {
        this.photoDataList = photoDataList;
    }


    // -------------------------------------------------------------------
    // Getter
    // -------------------------------------------------------------------
    public List<DatePointData> getDatePointDataList() {
        return datePointDataList;
    }

    public List<DayData> getDayDataList() {
        return dayDataList;
    }

    public List<SkinshipBtnData> getSkinshipBtnDataList() {
        return skinshipBtnDataList;
    }

    public List<SkinshipBtnData> getBikiniSkinshipBtnDataList() {
        return bikiniSkinshipBtnDataList;
    }

    public List<DialogTable> getDialogTableList() {
        return dialogTableList;
    }

    // 소녀 데이터 리스트
    public List<GirlData> getGirlDataList() {
        return girlDataList;
    }

    // 톡 데이터 리스트
    public List<TalkData> getTalkDataList() {
        return talkDataList;
    }

    // 사진 데이터 리스트 
    public List<PhotoData> getPhotoDataList() {
        return photoDataList;
    }
}
