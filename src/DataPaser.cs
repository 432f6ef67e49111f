/*
 * Loads game tables and story scripts from XML into the shared DataInfo instance, and creates,
 * reads and rewrites two per-player save files under Application.persistentDataPath. Story loaders
 * build a path from girl number, day, type or title, read it with XmlParser.Read and replace
 * DataInfo's single dialog list, so a scene must use that list before another story is loaded.
 * Save data needs a fixed order: a create method writes a default file only if none exists, the
 * get method reads it into DataInfo, and the set method edits DataInfo's list in place and writes
 * all of it back.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class DataPaser : ClassSingleton<DataPaser> {

    /// <summary>
    /// Creates path/dirName if it is missing and returns dirName alone, not the joined path, so
    /// callers must combine it with path themselves.
    /// </summary>
    public string makeDirectory(string path, string dirName) {
        string dirPath = path + "/" + dirName;
        DirectoryInfo di = new DirectoryInfo(dirPath);

        if (!di.Exists) {
            di.Create();
        }

        return dirName;
    }

    /// <summary>
    /// Unlike the get*Story methods, this returns the parsed list to the caller and leaves
    /// DataInfo's dialog list untouched.
    /// </summary>
    public List<DialogTable> loadStory(string fileName) {
        string path = "DataXML/" + fileName;
        // Paths under DataXML are read with the first flag false, while the save files under
        // persistentDataPath are read with it true.
        List<DialogTable> dtList = XmlParser.Read<DialogTable>(path, false, false, false);

        return dtList;
    }


    // -------------------------------------------------------------------
    //   데이트 포인트
    // -------------------------------------------------------------------
    public void getDatePointData() {
        string path = "DataXML/DatePointData/DatePointData";
        List<DatePointData> dpdList = XmlParser.Read<DatePointData>(path, false, false, false);
        ClassSingleton<DataInfo>.Instance.setDatePointDataList(dpdList);
    }


    // -------------------------------------------------------------------
    //  날짜 경로
    // -------------------------------------------------------------------
    public void getDayData() {
        string path = "DataXML/Day/DayData";
        List<DayData> ddList = XmlParser.Read<DayData>(path, false, false, false);
        ClassSingleton<DataInfo>.Instance.setDayDataList(ddList);
    }


    // -------------------------------------------------------------------
    //  스킨쉽 버튼
    // -------------------------------------------------------------------
    public void getSkinshipBtnData() {
        string path = "DataXML/Skinship/SkinshipBtnData";
        List<SkinshipBtnData> sbdList = XmlParser.Read<SkinshipBtnData>(path, false, false, false);
        ClassSingleton<DataInfo>.Instance.setSkinshipBtnDataList(sbdList);
    }

    public void getBikiniSkinshipBtnData() {
        string path = "DataXML/Skinship/BikiniSkinshipBtnData";
        List<SkinshipBtnData> sbdList = XmlParser.Read<SkinshipBtnData>(path, false, false, false);
        ClassSingleton<DataInfo>.Instance.setBikiniSkinshipBtnDataList(sbdList);
    }  


    // -------------------------------------------------------------------
    //  프롤로그 
    // -------------------------------------------------------------------
    public void getPrologueStory() {
        string path = "DataXML/prologue";
        List<DialogTable> dtList = XmlParser.Read<DialogTable>(path, false, false, false);
        ClassSingleton<DataInfo>.Instance.setDialogTableList(dtList);
    }


    // -------------------------------------------------------------------
    //  학교
    // -------------------------------------------------------------------
    public void getSchoolStory(int girlNo, int dayNo) {
        // Example: girlNo 2 and dayNo 3 read DataXML/School/girl2_school3.
        string path = Strings.sbBuilder().AppendFormat("DataXML/School/girl{0}_school{1}", girlNo, dayNo).ToString();
        List<DialogTable> dtList = XmlParser.Read<DialogTable>(path, false, false, false);
        ClassSingleton<DataInfo>.Instance.setDialogTableList(dtList);
    }


    // -------------------------------------------------------------------
    //  데이트 
    // ------------------------------------------------------------------- 
    public void getDateStory(int girlNo, string dateTitle) {
        // dateTitle is inserted as given, so girlNo 1 with title park reads
        // DataXML/Date/girl1_date_park.
        string path = Strings.sbBuilder().AppendFormat("DataXML/Date/girl{0}_date_{1}", girlNo, dateTitle).ToString();
        List<DialogTable> dtList = XmlParser.Read<DialogTable>(path, false, false, false);
        ClassSingleton<DataInfo>.Instance.setDialogTableList(dtList);
    }


    // -------------------------------------------------------------------
    //  산책 
    // -------------------------------------------------------------------
    public void getWalkStory(int girlNo, int type, bool lastDay) {
        string path = string.Empty;

        // On the last day the girl number and type are ignored, and every girl reads the same
        // file.
        if(lastDay) {
            path = "DataXML/Walk/walk_noevent";
        }
        else {
            path = Strings.sbBuilder().AppendFormat("DataXML/Walk/girl{0}_walk_{1}", girlNo, type).ToString();
        }

        List<DialogTable> dtList = XmlParser.Read<DialogTable>(path, false, false, false);
        ClassSingleton<DataInfo>.Instance.setDialogTableList(dtList);
    }


    // -------------------------------------------------------------------
    //  데이트 Goodbye
    // ------------------------------------------------------------------- 
    public void getGoodbyeStory(int girlNo) {
        string path = Strings.sbBuilder().AppendFormat("DataXML/Goodbye/girl{0}_goodbye", girlNo).ToString();
        List<DialogTable> dtList = XmlParser.Read<DialogTable>(path, false, false, false);
        ClassSingleton<DataInfo>.Instance.setDialogTableList(dtList);
    }          


    // -------------------------------------------------------------------
    //  Event 
    // ------------------------------------------------------------------- 
    public void getEventStory(int girlNo) {
        string path = Strings.sbBuilder().AppendFormat("DataXML/Event/girl{0}_event", girlNo).ToString();
        List<DialogTable> dtList = XmlParser.Read<DialogTable>(path, false, false, false);
        ClassSingleton<DataInfo>.Instance.setDialogTableList(dtList);
    }              


    // -------------------------------------------------------------------
    //  Ending 
    // ------------------------------------------------------------------- 
    public void getEndingStory(int girlNo) {
        string path = string.Empty;

        // The branch depends on the static Story_Date_Manager.endingFlag, so it has to be set
        // before this call; girlNo 3 reads girl3_ending_happy when it is true and
        // girl3_ending_normal otherwise.
        if (Story_Date_Manager.endingFlag) {
            //해피엔딩
            path = Strings.sbBuilder().AppendFormat("DataXML/Ending/girl{0}_ending_happy", girlNo).ToString();
        }
        else {
            path = Strings.sbBuilder().AppendFormat("DataXML/Ending/girl{0}_ending_normal", girlNo).ToString();
        }

        List<DialogTable> dtList = XmlParser.Read<DialogTable>(path, false, false, false);
        ClassSingleton<DataInfo>.Instance.setDialogTableList(dtList);
    }         


    // -------------------------------------------------------------------
    //  소녀 데이터      
    // ------------------------------------------------------------------- 
    public void createGirlData() {
        string savePath = Application.persistentDataPath + "/GirlData.xml";

        // Runs only when no save file exists, so an existing file keeps its values; a new file
        // gets one entry for each girlNo from 1 to 6, each with buyLook and lookChange 0.
        if(!File.Exists(savePath)) {
            List<GirlData> gdList = new List<GirlData>();
            for (int i = 1; i <= 6; i++) {
                GirlData gd = new GirlData();
                gd.girlNo       = i;
                gd.buyLook      = 0;
                gd.lookChange   = 0;

                gdList.Add(gd);
            }

            XmlParser.Write<GirlData>(gdList, savePath, true, true, true, false);
        }
    }
    
    public void getGirlData() {
        string path = Application.persistentDataPath + "/GirlData.xml";
        // Relies on createGirlData having run first so the file is there to read.
        List<GirlData> gd = XmlParser.Read<GirlData>(path, true, false, false);
        ClassSingleton<DataInfo>.Instance.setGirlDataList(gd);
    }  

    public void setGirlData(GirlData gd) {  
        string savePath = Application.persistentDataPath + "/GirlData.xml";
        // Reads the list cached by getGirlData; if that has not run, this is DataInfo's empty
        // initial list, and an empty list gets written.
        List<GirlData> gdList = ClassSingleton<DataInfo>.Instance.getGirlDataList();
        List<GirlData> saveList = new List<GirlData>();

        // Entries are changed in place, so the cached objects change along with the saved copy;
        // every entry with a matching girlNo is updated, and if none matches the list is written
        // back as it was.
        foreach (GirlData d in gdList) {
            if (d.girlNo == gd.girlNo) {
                d.girlNo = gd.girlNo;
                d.buyLook = gd.buyLook;
                d.lookChange = gd.lookChange;
            }
            saveList.Add(d);
        }

        XmlParser.Write<GirlData>(saveList, savePath, true, true, true, false);
        ClassSingleton<DataInfo>.Instance.setGirlDataList(saveList);
    }

    // -------------------------------------------------------------------
    //  톡 데이터      
    // ------------------------------------------------------------------- 
    public List<TalkData> getTalkData(int girlNo, int dayNo, bool eventFlag) {
        string path = string.Empty;

        // With eventFlag set the day number is ignored and the suffix gift is used, so girl 2
        // reads the _girl2_gift file and not _girl2_5 for day 5.
        if(eventFlag) {
            path = Strings.sbBuilder().AppendFormat("DataXML/Talk/kakaotalk_girl{0}_{1}", girlNo, "gift").ToString();
        }
        else {
            path = Strings.sbBuilder().AppendFormat("DataXML/Talk/kakaotalk_girl{0}_{1}", girlNo, dayNo).ToString();
        }

        // Returns the list directly; DataInfo's talk list is not set here.
        List<TalkData> dtList = XmlParser.Read<TalkData>(path, false, false, false);

        return dtList;
    }

    // -------------------------------------------------------------------
    //  사진 데이터      
    // ------------------------------------------------------------------- 
    public void createPhotoData() {
        string savePath = Application.persistentDataPath + "/PhotoData.xml";

        // A new file gets 4 groups times 5 girls, 20 entries in all, each with have 0.
        if(!File.Exists(savePath)) {
            List<PhotoData> pdList = new List<PhotoData>();

            for (int i = 1; i <= 4; i++) {
                for (int j = 1; j <= 5; j++) {
                    PhotoData pd    = new PhotoData();
                    pd.groupNo      = i;
                    pd.girlNo       = j;
                    pd.have         = 0;

                    pdList.Add(pd);
                }
            }

            XmlParser.Write<PhotoData>(pdList, savePath, true, true, true, false);
        }
        else {
            // For an existing file, looks for any entry in group 4.
            bool boyCharHave = false;
            List<PhotoData> oldPdList = XmlParser.Read<PhotoData>(savePath, true, false, false);
            for(int i=0; i<oldPdList.Count; i++) {
                if(oldPdList[i].groupNo == 4) {
                    boyCharHave = true;
                    break;
                }
            }

            // Adds five group 4 entries (girlNo 1 to 5, have 0) only when the file has none, so
            // once they exist this branch writes nothing.
            if(!boyCharHave) {
                List<PhotoData> pdList = new List<PhotoData>();

                // 소년 데이터 저장
                for (int i = 1; i <= 5; i++) {
                    PhotoData pd    = new PhotoData();
                    pd.groupNo      = 4;
                    pd.girlNo       = i;
                    pd.have         = 0;

                    pdList.Add(pd);
                }

                // Writes only the five new entries and passes false as the first flag, where the
                // fresh write above passes true.
                XmlParser.Write<PhotoData>( pdList, savePath, false, true, true, false );
            }
        }
    }

    public void getPhotoData() {
        string path = Application.persistentDataPath + "/PhotoData.xml";
        List<PhotoData> pd = XmlParser.Read<PhotoData>(path, true, false, false);
        ClassSingleton<DataInfo>.Instance.setPhotoDataList(pd);
    }  

    public void setPhotoData(PhotoData pd) {  
        string savePath = Application.persistentDataPath + "/PhotoData.xml";
        // Like setGirlData, but matches on both groupNo and girlNo, edits the cached entries in
        // place and rewrites the whole file, so getPhotoData must have loaded the list first.
        List<PhotoData> pdList = ClassSingleton<DataInfo>.Instance.getPhotoDataList();
        List<PhotoData> saveList = new List<PhotoData>();

        foreach (PhotoData d in pdList) {
            if (d.groupNo == pd.groupNo && d.girlNo == pd.girlNo) {
                d.groupNo   = pd.groupNo;
                d.girlNo    = pd.girlNo;
                d.have      = pd.have;
            }
            saveList.Add(d);
        }

        XmlParser.Write<PhotoData>(saveList, savePath, true, true, true, false);
        ClassSingleton<DataInfo>.Instance.setPhotoDataList(saveList);
    }


    // -------------------------------------------------------------------
    //  썸머 데이트 
    // ------------------------------------------------------------------- 
    public void getSummerDateStory(int girlNo) {
        // Example: girlNo 4 reads DataXML/Summer/girl4_summer and replaces the dialog list, as the
        // other story loaders do.
        string path = Strings.sbBuilder().AppendFormat("DataXML/Summer/girl{0}_summer", girlNo).ToString();
        List<DialogTable> dtList = XmlParser.Read<DialogTable>(path, false, false, false);
        ClassSingleton<DataInfo>.Instance.setDialogTableList(dtList);
    }
}
