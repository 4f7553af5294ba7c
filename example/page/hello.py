jsapi.alert("python: hello.py was downloaded")
