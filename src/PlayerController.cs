using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Facebook;
using Facebook.Unity;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public partial class PlayerController : MonoBehaviour, IRewardedVideoAdListener
{


    public void OpenCloseTasks()
    {
        // Stops the button's sprite animation and restores its start sprite each time the list is
        // toggled.
        task_button.GetComponent<changeSprite>().enabled = false;
        task_button.GetComponent<Image>().sprite = task_button.GetComponent<changeSprite>().sprStart;

        if (allTasks.activeSelf == false)
        {
            // Other windows are closed first so the task list is the only one open.
            CloseWindows();
            allTasks.SetActive(true);
            for (int i = 0; i < levelsTasks.Count; i++)
            {
                // Progress is read from PlayerPrefs key "Tasks{scene-2}_{i+1}", so task slots are
                // 1-based and location 3 maps to "Tasks1_". The goal is the text of child 2, which
                // must hold a plain integer.
                levelsTasks[i].transform.GetChild(0).GetComponent<Text>().text = (PlayerPrefs.GetInt("Tasks" + (scene - 2).ToString() + "_" + (i + 1).ToString())).ToString() + "/" + levelsTasks[i].transform.GetChild(2).GetComponent<Text>().text;
                // int.Parse throws if child 2's text is not an integer. Only exact equality marks
                // a task done, so saved progress above the goal is not shown as complete.
                if (PlayerPrefs.GetInt("Tasks" + (scene - 2).ToString() + "_" + (i + 1).ToString()) == int.Parse(levelsTasks[i].transform.GetChild(2).GetComponent<Text>().text))
                {
                    levelsTasks[i].transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
                    levelsTasks[i].transform.GetChild(1).GetChild(1).gameObject.SetActive(false);
                }
            }
            if (scene == 3)
            {
                // Each unlock flag counts only when it equals 1; a missing key reads as 0 and
                // hides the task.
                if (PlayerPrefs.GetInt("unlock1") != 1) levelsTasks[5].SetActive(false); else levelsTasks[5].SetActive(true);
            }
            else if (scene == 4)
            {
                if (PlayerPrefs.GetInt("wildunlock1") != 1) levelsTasks[1].SetActive(false); else levelsTasks[1].SetActive(true);
                if (PlayerPrefs.GetInt("unlock2") != 1) levelsTasks[7].SetActive(false); else levelsTasks[7].SetActive(true);
            }
            else if (scene == 5)
            {
                if (PlayerPrefs.GetInt("wildunlock2") != 1) levelsTasks[1].SetActive(false); else levelsTasks[1].SetActive(true);
                if (PlayerPrefs.GetInt("unlock3") != 1) levelsTasks[7].SetActive(false); else levelsTasks[7].SetActive(true);
            }
            else if (scene == 6)
            {
                if (PlayerPrefs.GetInt("wildunlock3") != 1) levelsTasks[2].SetActive(false); else levelsTasks[2].SetActive(true);
                if (PlayerPrefs.GetInt("unlock4") != 1) levelsTasks[7].SetActive(false); else levelsTasks[7].SetActive(true);
            }
            //инициализация заданий для 7 локации
            else if (scene == 7)
            {
                if (PlayerPrefs.GetInt("wildunlock4") != 1) levelsTasks[3].SetActive(false);
                if (PlayerPrefs.GetInt("unlock5") != 1) levelsTasks[9].SetActive(false);
                // This task stores its counter in thousandths, so 12345 is shown as 12.3 of a goal
                // of 100. It overwrites the text set by the loop above.
                float task_counter = PlayerPrefs.GetInt("Tasks5_4");
                task_counter = task_counter / 1000;
                levelsTasks[3].transform.GetChild(0).GetComponent<Text>().text = Math.Round(task_counter,1).ToString() + "/" + 100;
                // This chain depends on order. Each finished task hides itself and shows the next
                // (1 to 2 to 10 to 11), so several finished tasks advance in one pass.
                if (levelsTasks[1].transform.GetChild(1).GetChild(0).gameObject.activeSelf)
                {
                    levelsTasks[1].SetActive(false);
                    levelsTasks[2].SetActive(true);
                }
                if (levelsTasks[2].transform.GetChild(1).GetChild(0).gameObject.activeSelf)
                {
                    levelsTasks[2].SetActive(false);
                    levelsTasks[10].SetActive(true);
                }
                if (levelsTasks[10].transform.GetChild(1).GetChild(0).gameObject.activeSelf)
                {
                    levelsTasks[10].SetActive(false);
                    levelsTasks[11].SetActive(true);
                }
                if (levelsTasks[7].transform.GetChild(1).GetChild(0).gameObject.activeSelf)
                {
                    levelsTasks[7].SetActive(false);
                    levelsTasks[8].SetActive(true);
                }
            }
        }
        else { allTasks.SetActive(false); }
    }


    public void CloseFirstBuying()
    {
        FirstBuying.SetActive(false);
    }

    public void SetHealthBar(GameObject security)
    {
        // Two markers, a circle and a bar, are created on canvas1, and both follow the same enemy
        // through HealthBarBoss.boss.
        GameObject newCircle = Instantiate(healthCircle, transform.position, Quaternion.Euler(0, 0, 0));
        newCircle.transform.parent = canvas1.transform;
        newCircle.GetComponent<HealthBarBoss>().boss = security.gameObject;
        newCircle.GetComponent<RectTransform>().localRotation = Quaternion.Euler(90, 0, 0);

        GameObject newHeathLenght = Instantiate(healthLenght, transform.position, Quaternion.Euler(0, 0, 0));
        newHeathLenght.transform.parent = canvas1.transform;
        newHeathLenght.GetComponent<HealthBarBoss>().boss = security.gameObject;
        newHeathLenght.GetComponent<RectTransform>().localRotation = Quaternion.Euler(45, 316, 357);
    }
}
