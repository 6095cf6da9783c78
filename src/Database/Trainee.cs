/*
 * Holds one trainee's profile and results as strings; the detailed score stays as raw JSON in
 * Score, and GetScoreObject parses it through ScoreBuilder on demand. UpdateInfo and GetData map
 * TraineeInfo values to properties, so callers can write and read fields by enum: BriefScore maps
 * to ScoreList, DetailScore to Score, BriefDisaster to DisasterList and DetailDisaster to
 * Disaster. ToArray gives a fixed-order row of fields, or a single field chosen by column name.
 * The string "-1" serves as a cleared marker: CleanScoreObject writes it and GetScoreObject treats
 * it as no score.
 */
using System;
using System.Text.Json;

namespace STSP.Database
{
    class Trainee
    {
        public String ID { get; set; }
        public String PerID { get; set; }
        public String Account { get; set; }
        public String Name { get; set; }
        public String Gender { get; set; }
        public String Birth { get; set; }
        public String Email { get; set; }
        public String Industry { get; set; }
        public String Company { get; set; }
        public String Department { get; set; }
        public String JobTitle { get; set; }
        public String Telephone { get; set; }
        public String CkptSet { get; set; }
        public String ScoreList { get; set; }
        public String DisasterList { get; set; }
        public String UnitCkpt { get; set; }
        public String Score { get; set; }
        public String Disaster { get; set; }
        public Int32 Index { get; set; }
        public String HandlerID { get; set; }
        /// <summary>
        /// Returns 15 values in fixed order, from ID through DisasterList. UnitCkpt, Score,
        /// Disaster, Index and HandlerID are left out. A null ID makes ID.ToString() throw.
        /// </summary>
        public String[] ToArray() {
            return new String[]
            {
                ID.ToString(),
                PerID,
                Account,
                Name,
                Gender,
                Birth,
                Email,
                Industry,
                Company,
                Department,
                JobTitle,
                Telephone,
                CkptSet,
                ScoreList,
                DisasterList
        };
        }
        /// <summary>
        /// Column names must match property names exactly, including case. UnitCkpt, Index,
        /// HandlerID and any other name return null rather than an array. A matched field that is
        /// null comes back as a one-element array holding null.
        /// </summary>
        public String[] ToArray(String columnName) {
            switch (columnName)
            {
                case "ID":
                    return new String[]
                    {
                        ID
                    };
                case "PerID":
                    return new String[]
                    {
                        PerID
                    };
                case "Account":
                    return new String[]
                    {
                        Account
                    };
                case "Name":
                    return new String[]
                    {
                        Name
                    };
                case "Gender":
                    return new String[]
                    {
                        Gender
                    };
                case "Birth":
                    return new String[]
                    {
                        Birth
                    };
                case "Email":
                    return new String[]
                    {
                        Email
                    };
                case "Industry":
                    return new String[]
                    {
                        Industry
                    };
                case "Company":
                    return new String[]
                    {
                        Company
                    };
                case "Department":
                    return new String[]
                    {
                        Department
                    };
                case "JobTitle":
                    return new String[]
                    {
                        JobTitle
                    };
                case "Telephone":
                    return new String[]
                    {
                        Telephone
                    };
                case "CkptSet":
                    return new String[]
                    {
                        CkptSet
                    };
                case "ScoreList":
                    return new String[]
                    {
                        ScoreList
                    };
                case "DisasterList":
                    return new String[]
                    {
                        DisasterList
                    };
                case "Score":
                    return new String[]
                    {
                        Score
                };
                case "Disaster":
                    return new String[]
                    {
                        Disaster
                };
                default:
                    break;
            }
            return null;
        }
        public Score GetScoreObject() {
            // Null, "-1" and the empty string all mean no score. Any other text must be valid
            // score JSON, or the deserializer throws.
            if (Score == null || Score == "-1" || Score == "") { return (null); }
            return (ScoreBuilder.Create(Score));
        }
        /// <summary>
        /// The "-1" written here makes later GetScoreObject calls return null.
        /// </summary>
        public void CleanScoreObject() {
            Score = "-1";
        }
        /// <summary>
        /// A TraineeInfo value with no case below is ignored, leaving the trainee unchanged.
        /// </summary>
        public void UpdateInfo(TraineeInfo info, String value) {
            switch (info)
            {
                case TraineeInfo.ID:
                    ID = value;
                    break;
                case TraineeInfo.PerID:
                    PerID = value;
                    break;
                case TraineeInfo.Account:
                    Account = value;
                    break;
                case TraineeInfo.Name:
                    Name = value;
                    break;
                case TraineeInfo.Gender:
                    Gender = value;
                    break;
                case TraineeInfo.Birth:
                    Birth = value;
                    break;
                case TraineeInfo.Email:
                    Email = value;
                    break;
                case TraineeInfo.Industry:
                    Industry = value;
                    break;
                case TraineeInfo.Company:
                    Company = value;
                    break;
                case TraineeInfo.Department:
                    Department = value;
                    break;
                case TraineeInfo.JobTitle:
                    JobTitle = value;
                    break;
                case TraineeInfo.Telephone:
                    Telephone = value;
                    break;
                case TraineeInfo.CkptSet:
                    CkptSet = value;
                    break;
                case TraineeInfo.BriefScore:
                    ScoreList = value;
                    break;
                case TraineeInfo.DetailScore:
                    Score = value;
                    break;
                case TraineeInfo.BriefDisaster:
                    DisasterList = value;
                    break;
                case TraineeInfo.DetailDisaster:
                    Disaster = value;
                    break;
                case TraineeInfo.UnitCkpt:
                    UnitCkpt = value;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Mirrors UpdateInfo's mapping. A TraineeInfo value with no case here returns null.
        /// </summary>
        public String GetData(TraineeInfo info) {
            switch (info)
            {
                case TraineeInfo.ID:
                    return ID;
                case TraineeInfo.PerID:
                    return PerID;
                case TraineeInfo.Account:
                    return Account;
                case TraineeInfo.Name:
                    return Name;
                case TraineeInfo.Gender:
                    return Gender;
                case TraineeInfo.Birth:
                    return Birth;
                case TraineeInfo.Email:
                    return Email;
                case TraineeInfo.Industry:
                    return Industry;
                case TraineeInfo.Company:
                    return Company;
                case TraineeInfo.Department:
                    return Department;
                case TraineeInfo.JobTitle:
                    return JobTitle;
                case TraineeInfo.Telephone:
                    return Telephone;
                case TraineeInfo.CkptSet:
                    return CkptSet;
                case TraineeInfo.BriefScore:
                    return ScoreList;
                case TraineeInfo.DetailScore:
                    return Score;
                case TraineeInfo.BriefDisaster:
                    return DisasterList;
                case TraineeInfo.DetailDisaster:
                    return Disaster;
                case TraineeInfo.UnitCkpt:
                    return UnitCkpt;
                default:
                    break;
            }
            return null;
        }
    }
}
